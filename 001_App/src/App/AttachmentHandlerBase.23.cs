/*
 * Nested private holder classes, each with public fields that a caller fills in before calling the
 * instance method that reads them. Most of the methods are predicates. They compare an argument's
 * reader value with a stored field through FlagChecker, StringEquality, StringComparisonEquality,
 * ErrorCodeComparer or PrefixCheck, and where a StringComparison is passed, it is cast from a
 * FeatureFlags entry at each call. Four holders (ItemLoadScope, FilterQueryScope, ItemQueryScope,
 * ParameterQueryScope) instead keep an Owner and forward to that owner's IssueQueryBuilder,
 * passing the owner's AttachmentHandlerProjectReader value. Fields are read only when the method
 * runs, so they must be set before the holder's method is handed on or called.
 */
namespace App {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO.Compression;
    using System.Management;
    using System.Net.Http;
    using System.Web;
    using System.Windows.Forms;
    using Talnelia.Bim360.Forge.HelperClasses;

    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource {

        private sealed partial class OwnerMatchScope {

            internal bool MatchesOwner(UserIdentity user) {
                // The user's UserIdentityReader value is compared with Owner's value, which is
                // read through OwnerProfileReader and then AttributeConverter; Owner itself is
                // read at call time.
                return StringEquality.Call(UserIdentityReader.Invoke(user), AttributeConverter.Invoke(OwnerProfileReader.Call(Owner)), (System.StringComparison)FeatureFlags.Get(78496));
            }
        }

        /// <summary>
        /// ExpectedValue must be assigned before MatchesValue runs; the argument is passed to
        /// FlagChecker first and ExpectedValue second.
        /// </summary>
        private sealed class PrefixFilterContext {

            public string ExpectedValue;

            public PrefixFilterContext() {
            }

            internal bool MatchesValue(string value) {
                return FlagChecker.Call(value, ExpectedValue);
            }
        }

        private sealed class FileNameHolder {

            public string Status;

            public FileNameHolder() {
            }

            internal bool MatchesStatus(string status) {
                // The status is first checked against Status; only when that fails is it checked
                // against the enum-derived text below.
                if (!FlagChecker.Call(status, Status)) {
                    // Casting the flag value to ForgeRFIStatuses and calling ToString yields the
                    // member's name, or the number's digits when no member has that value, and
                    // that text is what the status must match.
                    return FlagChecker.Call(status, ((Talnelia.Bim360.Forge.HelperClasses.ForgeRFIStatuses)FeatureFlags.Get(78500)).ToString());
                }
                // A first-check success returns FeatureFlags.Get(78504) != 0, not a literal true,
                // so the flag value decides this branch.
                return FeatureFlags.Get(78504) != 0;
            }
        }

        private sealed class NameSearchHolder {

            public string Filter;

            public NameSearchHolder() {
            }

            internal bool MatchesFilter(string name) {
                // The same two-step shape as MatchesStatus: Filter first, then the StringTable2
                // entry 77455 as the fallback value.
                if (!FlagChecker.Call(name, Filter)) {
                    return FlagChecker.Call(name, StringTable2.Get(77455));
                }
                return FeatureFlags.Get(78508) != 0;
            }
        }

        private sealed class NameMatchScope {

            public Submittal2 Source;

            public NameMatchScope() {
            }

            internal bool MatchesName(SubmittalType header) {
                // Nothing is read from the header unless HeaderPresence accepts it; otherwise the
                // result is FeatureFlags.Get(78516) != 0.
                if (HeaderPresence.Invoke(header)) {
                    string headerName = SubmittalTypeValueReader.Invoke(header);
                    Submittal2 file = Source;
                    string fileName;
                    // A null Source is not an error: null is passed on as the file name and
                    // StringComparisonEquality decides the outcome.
                    if (file == null) {
                        fileName = null;
                    } else {
                        fileName = Submittal2DescriptionReader.Call(file);
                    }
                    return StringComparisonEquality.Invoke(headerName, fileName, (System.StringComparison)FeatureFlags.Get(78512));
                }
                return FeatureFlags.Get(78516) != 0;
            }
        }

        private sealed class ContactMatchScope {

            public Approver2 Contact;

            public ContactMatchScope() {
            }

            internal bool MatchesContact(AttributeOption option) {
                // VersionKeyReader is invoked twice, once for the null test and again for the
                // comparison. A null key skips the comparison and returns FeatureFlags.Get(78524)
                // != 0.
                if (VersionKeyReader.Invoke(option) != null) {
                    // Contact's text is reached in two steps: Approver2ResponseReader first, then
                    // SubmittalResponseNameReader on that result.
                    return StringEquality.Call(VersionKeyReader.Invoke(option), SubmittalResponseNameReader.Invoke(Approver2ResponseReader.Invoke(Contact)), (System.StringComparison)FeatureFlags.Get(78520));
                }
                return FeatureFlags.Get(78524) != 0;
            }
        }

        private sealed class TextMatchScope {

            public string Text;

            public TextMatchScope() {
            }

            internal bool MatchesText(User2 user) {
                // Text must be set first; the user's User2NameReader value is the first argument
                // and Text the second.
                return StringEquality.Call(User2NameReader.Invoke(user), Text, (System.StringComparison)FeatureFlags.Get(78528));
            }
        }

        private sealed class KeyLookupState {

            public string Prefix;

            public string Suffix;

            public KeyLookupState() {
            }

            internal bool MatchesPrefix(SubmittalType header) {
                // The header's value is passed through StripMarkup before being compared with
                // Prefix.
                return FlagChecker.Call(AttachmentHandlerBase.StripMarkup(SubmittalTypeValueReader.Invoke(header)), Prefix);
            }

            internal bool MatchesPattern(SubmittalType header) {
                // ErrorCodeComparer is tried with the stripped header text first and Suffix
                // second, then with the arguments swapped. Either order can produce a match, and
                // StripMarkup runs again on the second attempt.
                if (!ErrorCodeComparer.Invoke(AttachmentHandlerBase.StripMarkup(SubmittalTypeValueReader.Invoke(header)), Suffix)) {
                    return ErrorCodeComparer.Invoke(Suffix, AttachmentHandlerBase.StripMarkup(SubmittalTypeValueReader.Invoke(header)));
                }
                // When the first order succeeds, the result is FeatureFlags.Get(78532) != 0.
                return FeatureFlags.Get(78532) != 0;
            }
        }
        private sealed class ItemLoadScope {

            public AttachmentHandlerBase Owner;

            public string Key;

            public string Category;

            public ItemLoadScope() {
            }

            /// <summary>
            /// Fields are read only when this runs, so Owner, Key and Category must be set first;
            /// the lookup goes through Owner's IssueQueryBuilder with Owner's
            /// AttachmentHandlerProjectReader value.
            /// </summary>
            internal EntryState LoadResults() {
                return IssueQueryBuilder.Call(Owner).FetchBinding(AttachmentHandlerProjectReader.Call(Owner), Key, Category);
            }
        }

        private sealed class FilterQueryScope {

            public AttachmentHandlerBase Owner;

            public Submittal2 Filter;

            public FilterQueryScope() {
            }

            /// <summary>
            /// Owner and Filter must both be set before this runs. The Submittal2 returned by
            /// ResolveParent is passed straight back.
            /// </summary>
            internal Submittal2 QueryFilter() {
                return IssueQueryBuilder.Call(Owner).ResolveParent(AttachmentHandlerProjectReader.Call(Owner), Filter);
            }
        }

        private sealed class ItemQueryScope {

            public AttachmentHandlerBase Owner;

            public Submittal2 Item;

            public ItemQueryScope() {
            }

            /// <summary>
            /// Same pattern as QueryFilter, but Item goes to ResolveRoot.
            /// </summary>
            internal Submittal2 QueryItem() {
                return IssueQueryBuilder.Call(Owner).ResolveRoot(AttachmentHandlerProjectReader.Call(Owner), Item);
            }
        }

        private sealed class ParameterQueryScope {

            public AttachmentHandlerBase Owner;

            public Submittal2 Item;

            public System.Collections.Generic.Dictionary<string, object> Parameters;

            public ParameterQueryScope() {
            }

            internal Submittal2 QueryWithParameters() {
                // The Parameters dictionary is handed to CreateWithProperties as it stands, so
                // whatever the caller put in it reaches the builder unchanged.
                return IssueQueryBuilder.Call(Owner).CreateWithProperties(AttachmentHandlerProjectReader.Call(Owner), Item, Parameters);
            }
        }

        private sealed class FilterContext {
            public AccessProfile Term;

            public FilterContext() {
            }

            internal bool MatchesTerm(UserIdentity user) {
                // The user's UserIdentityReader value is the first argument and Term's
                // AccessProfileIdReader value the second, compared with the mode from flag 78536.
                return StringComparisonEquality.Invoke(UserIdentityReader.Invoke(user), AccessProfileIdReader.Invoke(Term), (System.StringComparison)FeatureFlags.Get(78536));
            }
        }

        private sealed class FindContext {

            public FileEntry4 Title;

            public FindContext() {
            }

            internal bool MatchesTitle(CachedItem item) {
                // The item's ChildResolver value is compared with Title's FileEntry4FileNameReader
                // value.
                return StringComparisonEquality.Invoke(ChildResolver.Invoke(item), FileEntry4FileNameReader.Invoke(Title), (System.StringComparison)FeatureFlags.Get(78540));
            }

            internal bool MatchesTitleExact(CachedItem item) {
                // This has the same body as MatchesTitle except that the mode comes from flag
                // 78544 instead of 78540. The two give different results only when those flags
                // hold different StringComparison values.
                return StringComparisonEquality.Invoke(ChildResolver.Invoke(item), FileEntry4FileNameReader.Invoke(Title), (System.StringComparison)FeatureFlags.Get(78544));
            }
        }

        private sealed class IdentityMatchScope {
            public Submittal2 Other;

            public IdentityMatchScope() {
            }

            internal bool SameIdentity(Submittal2 file) {
                // Both files are read through Submittal2IdReader, so only that value decides whether they
                // count as the same.
                return FlagChecker.Call(Submittal2IdReader.Invoke(file), Submittal2IdReader.Invoke(Other));
            }
        }

        private sealed class LabelMatchScope {

            public string Label;

            public LabelMatchScope() {
            }

            internal bool MatchesLabel(ForgeFolder2 folder) {
                // The folder's ForgeFolder2NameReader value must match Label through FlagChecker.
                return FlagChecker.Call(ForgeFolder2NameReader.Invoke(folder), Label);
            }
        }

        private sealed class StateMatchScope {

            /// <summary>
            /// A new StateMatchScope leaves this false, so unless a caller sets it, MatchesState
            /// checks the transition's from-state against entry 311269.
            /// </summary>
            public bool IncludeClosed;

            public StateMatchScope() {
            }

            internal bool MatchesState(StateTransition2 transition) {
                // IncludeClosed changes both the part of the transition that is read
                // (StateTransition2StateFromReader or StateTransition2StateToReader) and the StringTable2 entry it must
                // match.
                if (!IncludeClosed) {
                    return FlagChecker.Call(StateNameReader.Invoke(StateTransition2StateFromReader.Invoke(transition)), StringTable2.Get(311269));
                }
                return FlagChecker.Call(StateNameReader.Invoke(StateTransition2StateToReader.Invoke(transition)), StringTable2.Get(9834));
            }
        }

        private sealed class AssigneeMatchScope {

            public FileEntry4 Assignee;

            public AssigneeMatchScope() {
            }

            internal bool MatchesAssignee(string assignee) {
                // Unlike most matchers here, this calls StringEquality.Invoke with the stored
                // Assignee's name as the first argument and the incoming string as the second.
                return StringEquality.Invoke(FileEntry4FileNameReader.Invoke(Assignee), assignee, (System.StringComparison)FeatureFlags.Get(78548));
            }
        }

        private sealed class PrimaryValueScope {

            /// <summary>
            /// PrimaryValue and SecondaryValue are read by separate methods, so a caller needs to
            /// set only the one its chosen predicate uses.
            /// </summary>
            public string PrimaryValue;

            public string SecondaryValue;

            public PrimaryValueScope() {
            }

            internal bool MatchesPrimary(Submittal2 file) {
                // Compares the file's Submittal2IdReader value with PrimaryValue; SecondaryValue plays no
                // part here.
                return FlagChecker.Call(Submittal2IdReader.Invoke(file), PrimaryValue);
            }

            internal bool MatchesSecondary(Submittal2 file) {
                // Tests whether the file's SubmittalTitleSource value contains SecondaryValue, with
                // the comparison mode taken from FeatureFlags.
                return StringEquality.Call(SubmittalTitleSource.Invoke(file), SecondaryValue, (System.StringComparison)FeatureFlags.Get(78552));
            }
        }

        private sealed class AlternatePrimaryScope {
            /// <summary>
            /// PrimaryValue is tested against SubmittalItem values and SecondaryValue against
            /// Submittal2 values, so the two fields serve different element types.
            /// </summary>
            public string PrimaryValue;

            public string SecondaryValue;

            public AlternatePrimaryScope() {
            }

            internal bool MatchesPrimaryTarget(SubmittalItem item) {
                return FlagChecker.Call(SubmittalItemSubmittalIdReader.Invoke(item), PrimaryValue);
            }

            internal bool MatchesSecondaryValue(Submittal2 file) {
                // The file's SubmittalTitleSource value is compared with SecondaryValue using the
                // mode from flag 78556.
                return StringEquality.Call(SubmittalTitleSource.Invoke(file), SecondaryValue, (System.StringComparison)FeatureFlags.Get(78556));
            }

            /// <summary>
            /// Same test as MatchesPrimaryTarget; both compare the item's SubmittalItemSubmittalIdReader value
            /// with PrimaryValue.
            /// </summary>
            internal bool MatchesAlternatePrimary(SubmittalItem item) {
                return FlagChecker.Call(SubmittalItemSubmittalIdReader.Invoke(item), PrimaryValue);
            }
        }

        private sealed class KeyValueScope {

            public string Key;

            public string Value;

            public AttachmentHandlerBase Owner;

            public KeyValueScope() {
            }

            internal bool HasKey(Issue5 change) {
                // HasKey performs the same first test as MatchesKeyValue, without the value
                // checks.
                return FlagChecker.Call(Issue5IdReader.Invoke(change), Key);
            }

            internal bool MatchesKeyValue(Issue5 change) {
                // Trace: an id different from Key returns flag 78576 != 0. A matching id with a
                // title that passes returns flag 78572 != 0. Otherwise the BuildFileName result is
                // compared with Value.
                if (FlagChecker.Call(Issue5IdReader.Invoke(change), Key)) {
                    // The change's own Issue5TitleReader text is tried first, and the value held by
                    // Owner's IssueQueryBuilder is asked for only when that text does not contain
                    // Value.
                    if (!StringEquality.Call(Issue5TitleReader.Invoke(change), Value, (System.StringComparison)FeatureFlags.Get(78560))) {
                        // BuildFileName always receives a non-null Nullable<bool> here, built from
                        // flag 78564. Owner must be set for this branch, but Owner is not needed
                        // when the id or title test already decides the result.
                        return StringEquality.Call(IssueQueryBuilder.Call(Owner).BuildFileName(change, new System.Nullable<bool>(FeatureFlags.Get(78564) != 0)), Value, (System.StringComparison)FeatureFlags.Get(78568));
                    }
                    return FeatureFlags.Get(78572) != 0;
                }
                return FeatureFlags.Get(78576) != 0;
            }
        }

        private sealed class NamePatternScope {

            public string Name;

            public string Pattern;

            public System.Func<CachedItem, bool> Predicate;
            public NamePatternScope() {
            }

            internal bool MatchesName(Issue5 change) {
                // The change's Issue5TitleReader value is compared with Name using the mode from
                // flag 78580.
                return StringEquality.Call(Issue5TitleReader.Invoke(change), Name, (System.StringComparison)FeatureFlags.Get(78580));
            }

            internal bool MatchesNamePattern(CachedItem item) {
                // Pattern and the item's CachedItemIdReader text are tried in both argument orders, so
                // either containing or being found in the other can match.
                if (!PrefixCheck.Invoke(Pattern, CachedItemIdReader.Invoke(item), (System.StringComparison)FeatureFlags.Get(78584))) {
                    return PrefixCheck.Invoke(CachedItemIdReader.Invoke(item), Pattern, (System.StringComparison)FeatureFlags.Get(78588));
                }
                // If the Pattern-first call succeeds, the result is FeatureFlags.Get(78592) != 0,
                // and the swapped call is skipped.
                return FeatureFlags.Get(78592) != 0;
            }
        }
    }
}
