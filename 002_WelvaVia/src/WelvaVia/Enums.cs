/*
 * Thin generic wrappers over System.Enum that parse names into members or numbers and list an
 * enum's members or names.
 */
namespace WelvaVia
{
    static class Enums
    {
        public static T GetEntry<T>(string text) where T : System.Enum
        {
            // Name matching ignores case here, while GetValue matches case exactly; a name that is
            // not in the enum makes Enum.Parse throw.
            return (T)System.Enum.Parse(typeof(T), text, ignoreCase: true);
        }
        public static T[] GetEntries<T>() where T : System.Enum { return (T[])System.Enum.GetValues(typeof(T)); }
        public static string[] GetNames<T>() where T : System.Enum { return System.Enum.GetNames(typeof(T)); }
        public static string GetName<T>(int value) where T : System.Enum { return System.Enum.GetName(typeof(T), value); }
        public static int GetValue<T>(string text) where T : System.Enum { return GetValue<T, int>(text); }
        public static R GetValue<T, R>(string text) where T : System.Enum { return (R)System.Enum.Parse(typeof(T), text); }
    }
}
