namespace Talnelia.Seldedex.Dto.Workspace
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Talnelia.Seldedex.Dto.APIResponse;

    /// <summary>
    /// One workspace (project) of the account, as listed by the workspace reply.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot("workspaceVO")]
    public class SeldedexWorkspace
    {
        public string WorkspaceId { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The account's workspaces under seldedexDataList.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public class WorkspaceListResponse : DataListResponseBase
    {
        [XmlElement("workspaceVO")]
        public List<SeldedexWorkspace> Workspace { get; set; }
    }

    /// <summary>
    /// A purpose-of-issue value a document can carry in a workspace.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public class SeldedexPurposeOfIssue
    {
        public string Code { get; set; }
    }

    [Serializable()]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public class SeldedexPurposeOfIssueListResponse : DataListResponseBase
    {
        [XmlElement("purposeOfIssueVO")]
        public List<SeldedexPurposeOfIssue> PurposeOfIssue { get; set; }
    }

    /// <summary>
    /// A document status of a workspace; ActionCode is the value documents carry.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public class SeldedexDocStatus
    {
        public string ActionCode { get; set; }
    }

    [Serializable()]
    [XmlRoot(ElementName = "seldedexDataList", IsNullable = false)]
    public class SeldedexDocStatusListResponse : DataListResponseBase
    {
        [XmlElement("docStatusVO")]
        public List<SeldedexDocStatus> DocStatus { get; set; }
    }
}
