/*
 * Groups small predicate objects whose fields are set first and whose match methods then compare
 * one input against values read from those fields. Every comparison goes through
 * FlagChecker.AreEqual, with each side taken through a reader class rather than read directly.
 * SheetRowContext checks issue types and attribute mappings against an Operand issue.
 * SheetFieldContext checks field options and mappings against stored text or a field definition.
 * The remaining classes match key-value pairs or custom attributes, and a struct carries a
 * dictionary of string entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace App
{
    internal sealed partial class ForgeProjectSync : ForgeClientBase
    {
        /// <summary>
        /// Every match method reads Operand at call time, so Operand must be assigned before any of
        /// them runs.
        /// </summary>
        private sealed class SheetRowContext
        {
            public Issue2 Operand;

            public Func<CustomAttributeMapping, bool> LowerCheck;

            public Func<CustomAttributeMapping, bool> UpperCheck;

            public SheetRowContext()
            {
            }

            internal bool MatchesOperand(IssueType2 issueType)
            {
                return FlagChecker.AreEqual(IssueTypeKey.Call(issueType), IssueReader.Get(Operand));
            }

            internal bool MatchesLower(CustomAttributeMapping mapping)
            {
                // Only a mapping of this kind is compared by mapped item id; any other kind
                // returns a result fixed by a feature flag, the same for every such mapping.
                if (FlagChecker.AreEqual(MappingKindReader.Get(mapping), StringTable2.Get(337995)))
                {
                    return FlagChecker.AreEqual(CustomAttributeMappingMappedItemIdReader.Get(mapping), IssueValueReader.Get(Operand));
                }
                return FeatureFlags.Get(89368) != 0;
            }

            internal bool MatchesUpper(CustomAttributeMapping mapping)
            {
                // Same shape as MatchesLower, but the mapped item id is compared with
                // IssueReader's value of Operand instead of IssueValueReader's.
                if (FlagChecker.AreEqual(MappingKindReader.Get(mapping), StringTable2.Get(338020)))
                {
                    return FlagChecker.AreEqual(CustomAttributeMappingMappedItemIdReader.Get(mapping), IssueReader.Get(Operand));
                }
                return FeatureFlags.Get(89372) != 0;
            }
        }

        private sealed class SheetFieldContext
        {
            public string Text;

            public FieldDefinition Selector;

            public SheetFieldContext()
            {
            }

            internal bool MatchesText(FieldOption option)
            {
                return FlagChecker.AreEqual(FieldOptionValueReader.Get(option), Text);
            }

            internal bool MatchesSelector(CustomAttributeMapping mapping)
            {
                return FlagChecker.AreEqual(MappingFieldReader.Get(mapping), FieldDefinitionTitleReader.Get(Selector));
            }
        }

        private sealed class KeyValueMatcher
        {
            public string Text;

            public KeyValueMatcher()
            {
            }

            internal bool MatchesKey(KeyValuePair<string, string> pair)
            {
                // The pair's value and Text both pass through StringConverter and
                // InstanceHolder10610 before comparison, so they are matched in that converted
                // form rather than as raw strings.
                return FlagChecker.AreEqual(InstanceHolder10610.Get(StringConverter.Get(KeyValuePairValueReader.Read(ref pair))), InstanceHolder10610.Get(StringConverter.Get(Text)));
            }
        }

        private sealed class FileContext
        {
            public Issue2 Expected;

            public FileContext()
            {
            }

            internal bool MatchesPair(KeyValuePair<string, string> pair)
            {
                // Compares the pair's key, not its value, with the assigned-to value read from
                // Expected.
                return FlagChecker.AreEqual(PairKeyReader.Read(ref pair), Issue2AssignedToReader.Get(Expected));
            }
        }

        private sealed class EqualityFilter
        {
            public CustomAttribute2 Reference;

            public EqualityFilter()
            {
            }

            internal bool MatchesReference(CustomAttribute2 attribute)
            {
                // Matches by id alone, so distinct attribute objects with equal ids count as a
                // match.
                return FlagChecker.AreEqual(CustomAttribute2IdReader.Get(attribute), CustomAttribute2IdReader.Get(Reference));
            }
        }

        [StructLayout(LayoutKind.Auto)]
        private struct ExtractionState
        {
            /// <summary>
            /// Stays null until assigned, because this struct declares no constructor.
            /// </summary>
            public Dictionary<string, string> Entries;
        }
    }
}
