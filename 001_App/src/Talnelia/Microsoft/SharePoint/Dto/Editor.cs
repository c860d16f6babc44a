/*
 * Holds the same seven string values as Author under identical property names, each a read-write
 * property over its own private field with no checks or conversion.
 */
namespace Talnelia.Microsoft.SharePoint.Dto
{
    /// <summary>
    /// This is a separate type from Author despite the identical shape, so neither can be assigned
    /// or passed where the other is expected without copying each property across.
    /// </summary>
    public class Editor
    {
        /// <summary>
        /// Fields default to null, so any property that is never set reads null.
        /// </summary>
        private string id_Alias;
        private string title_Alias;
        private string email_Alias;
        private string sip_Alias;
        private string picture_Alias;
        private string jobTitle_Alias;
        private string department_Alias;
        public string id
        {
            get { return id_Alias; }
            set { id_Alias = value; }
        }
        public string title
        {
            get { return title_Alias; }
            set { title_Alias = value; }
        }
        public string email
        {
            get { return email_Alias; }
            set { email_Alias = value; }
        }
        public string sip
        {
            get { return sip_Alias; }
            set { sip_Alias = value; }
        }
        public string picture
        {
            get { return picture_Alias; }
            set { picture_Alias = value; }
        }
        public string jobTitle
        {
            get { return jobTitle_Alias; }
            set { jobTitle_Alias = value; }
        }
        public string department
        {
            get { return department_Alias; }
            set { department_Alias = value; }
        }
    }
}
