/*
 * Shortens a long string into a formatted mix of its leading part, its trailing part and a hash of
 * the whole value; null, empty and short strings come back unchanged.
 */
namespace App
{
    internal static class StringExtensions
    {
        /// <summary>
        /// The truncate.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxLength">The max len of value.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string Truncate(this string value, int maxLength = 10)
        {
            if (StringNullOrEmptyChecker.IsNullOrEmpty(value))
            {
                return value;
            }

            // The hash covers the full original value, so long strings that share the same head
            // and tail can still be told apart in the result.
            var hash = Md5HexHasher.GetHash(InstanceHolder04311.GetInstance(), value);
            if (StringLengthReader.GetLength(value) < maxLength * FeatureFlags.Get(63196) + FeatureFlags.Get(63200))
            {
                return value;
            }

            return ThreeValueFormatter.Format(
                StringTable2.Get(226623),
                InstanceHolder0688.Substring(
                    value,
                    FeatureFlags.Get(63204),
                    maxLength),
                ConfigReader.Substring(
                    value,
                    StringLengthReader.GetLength(value) - maxLength),
                hash);
        }
    }
}
