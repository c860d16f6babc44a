/*
 * Defines a sealed entry type that passes its name and value straight to EntryRecord.
 */
namespace App {
    internal sealed class NamePairEntry : EntryRecord { internal NamePairEntry(string name, string value):base(name, value) { } }
}
