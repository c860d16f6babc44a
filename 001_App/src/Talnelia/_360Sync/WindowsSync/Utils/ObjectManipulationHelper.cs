/*
 * Splits a string at "->" into the text before and after the arrow; without an arrow, it returns
 * an empty first item and the input with its outer braces removed.
 */
using System;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public partial class ObjectManipulationHelper
    {
        //Get the GUID split to mark the properties

        public static (string GUID, string DataArray) GetGuidAndArrayFromLastElement(string input)
        {
            input = input.Trim();

            if (input.Contains("->"))
            {
                // Only the first two pieces are used, so "a -> b -> c" gives ("a", "b").
                string[] parts = input.Split(new[] { "->" }, StringSplitOptions.None);
                string Firstconcat = parts[0].Trim();
                string GUID = parts[1].Trim();
                return (Firstconcat, GUID);
            }
            else
            {
                string GUID = input.Trim();
                string Firstconcat = "";
                // At most one trailing and one leading brace are stripped, so "{abc}" gives ("",
                // "abc").
                if (GUID.EndsWith("}"))
                    GUID = GUID.Substring(0, GUID.Length - 1);
                if (GUID.StartsWith("{"))
                    GUID = GUID.Substring(1);
                return (Firstconcat.Trim(), GUID);
            }

        }
    }
}
