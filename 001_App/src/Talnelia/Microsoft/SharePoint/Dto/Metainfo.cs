/*
 * Carries an integer id, a string value and a boolean flag, each a plain read-write property over
 * a private field.
 */
namespace Talnelia.Microsoft.SharePoint.Dto
{
    public class Metainfo
    {
        /// <summary>
        /// If never set, lookupId reads 0, lookupValue reads null and isSecretFieldValue reads
        /// false.
        /// </summary>
        private int lookupId_Alias;
        private string lookupValue_Alias;
        private bool isSecretFieldValue_Alias;
        public int lookupId
        {
            get { return lookupId_Alias; }
            set { lookupId_Alias = value; }
        }
        public string lookupValue
        {
            get { return lookupValue_Alias; }
            set { lookupValue_Alias = value; }
        }
        public bool isSecretFieldValue
        {
            get { return isSecretFieldValue_Alias; }
            set { isSecretFieldValue_Alias = value; }
        }
    }
}
