/*
 * Declares one internal string constant, held in a static class so it cannot be instantiated.
 */
namespace App {
    internal static class GroupNames { public const string DefaultGroup = "ungrouped"; }
}
