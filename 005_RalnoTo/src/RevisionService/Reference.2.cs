namespace RalnoTo.RevisionService {
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    ///<para xml:lang="en-GB">Reference type used for representing objects within 4Projects</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ObjectType", Namespace="http://api.4projects.com/2009/03")]
    public enum ObjectType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNDEFINED = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ENTERPRISE = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SITE = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROJECT = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENT = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTFOLDER = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOCUMENTREVISION = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ORGANISATIION = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALFOLDER = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKFOLDER = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONFOLDER = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TASKITEM = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCUSSIONITEM = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CUSTOMFIELD = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUP = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REVISIONSTATUS = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MARKUPREVISION = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNREGISTEREDFILE = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WORKFLOW = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PERSONALCALENDAR = 78,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONTAINERCALENDAR = 79,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CALENDARITEM = 80,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DYNAMICVIRTUALCONTAINER = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        STATICVIRTUALCONTAINERREVISION = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTIFICATION = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ISSUE = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINT = 103,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BATCHPRINTCONTAINER = 104,
    }
    
    /// <summary>
    ///<para xml:lang="en-GB">Enumerated type used to define the actions on retrieving the revision</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RetrievalType", Namespace="http://api.4projects.com/2009/03")]
    public enum RetrievalType : int {
        
        /// <summary>
        ///<para xml:lang="en-GB">Retrieval Action to retrieve only the revision object</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentInfoOnly = 0,
        
        /// <summary>
        ///<para xml:lang="en-GB">Retrieval Action to retrieve the revision object and all of its child objects </para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentAndAllChildrenInfo = 1,
        
        /// <summary>
        ///<para xml:lang="en-GB">Retrieval Action to retrieve the "current" revision object and all of its child objects
        /// regardless of the supplied revision number</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentChildInfoForCurrentRevision = 2,
        
        /// <summary>
        ///<para xml:lang="en-GB">Retrieval Action to retrieve a subset of the child objects associated with revision</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveParentAndAllChildrenInfoForSuppliedChildIDs = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveBasicInfoOnly = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RetrieveBasicAndDetailInfo = 5,
    }
    
    /// <summary>
    ///<para xml:lang="en-GB">Enumerated type used to define the Workflow State</para>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowState", Namespace="http://api.4projects.com/2009/03")]
    public enum WorkflowState : int {
        
        /// <summary>
        ///<para>Pending Workflow State</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 0,
        
        /// <summary>
        ///<para>In Progress Workflow State</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProgress = 1,
        
        /// <summary>
        ///<para>Completed Workflow State</para>
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 2,
    }
}
