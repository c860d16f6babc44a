using System;
using System.Reflection;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public partial class ObjectManipulationHelper
    {
        /// <summary>
        /// A copy of target that keeps only the properties whose values differ from source's;
        /// the others stay at their defaults, so an update sends only what changed.
        /// </summary>
        public static T RemoveMatchingProperties<T>(T target, T source) where T : class, new()
        {
            if (target == null)
            {
                return null;
            }
            var result = new T();
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object value = property.GetValue(target);
                object original = source == null ? null : property.GetValue(source);
                if (!Equals(value, original))
                {
                    property.SetValue(result, value);
                }
            }
            return result;
        }
    }
}
