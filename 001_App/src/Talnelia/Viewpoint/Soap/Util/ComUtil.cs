using System;

namespace Talnelia.Viewpoint.Soap.Util
{
    /// <summary>
    /// Item ids as the sync passes them around: GUIDs written as text.
    /// </summary>
    public static class ComUtil
    {
        /// <summary>
        /// The GUID the text names; text that is no GUID throws.
        /// </summary>
        public static Guid convertFromIdent(string ident)
        {
            return new Guid(ident);
        }

        /// <summary>
        /// The GUID as text in the format given (an empty format is the plain hyphenated form).
        /// </summary>
        public static string convertToIdent(Guid id, string format)
        {
            return id.ToString(format);
        }
    }
}
