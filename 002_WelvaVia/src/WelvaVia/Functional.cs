/*
 * Extension methods that turn Predicate delegates into Func delegates and back, and that join two
 * predicates with a logical and or or.
 */
namespace WelvaVia
{
    /// <summary>
    /// A collection of methods to make Predicates and Functions easier to use.
    /// </summary>
    internal static class Functional
    {
        public static System.Func<T, bool> ToFunc<T>(this System.Predicate<T> self)
        {
            return self.Invoke;
        }

        public static System.Predicate<T> ToPredicate<T>(this System.Func<T, bool> self)
        {
            return self.Invoke;
        }

        public static System.Predicate<T> And<T>(this System.Predicate<T> self, System.Predicate<T> other)
        {
            // A null side counts as absent, so the other predicate is returned as it is; if both
            // are null the result is null.
            if (self == null) return other;
            if (other == null) return self;

            // && short-circuits, so other is not called when self returns false.
            return x => self.Invoke(x) && other.Invoke(x);
        }

        public static System.Predicate<T> Or<T>(this System.Predicate<T> self, System.Predicate<T> other)
        {
            if (self == null) return other;
            if (other == null) return self;

            // || skips other when self already returns true.
            return x => self.Invoke(x) || other.Invoke(x);
        }
    }
}
