namespace Talnelia.Viewpoint.Items
{
    /// <summary>
    /// Kinds of the items a query list returns, by the service's Type column; a document folder
    /// reads as DocumentContainer.
    /// </summary>
    public enum ItemType
    {
        Unknown,
        Enterprise,
        Site,
        Project,
        ProjectFolder,
        DocumentContainer,
        Document,
        PartnerCommunication,
        EnterpriseCompanyControl,
        PostingBoardControl
    }
}
