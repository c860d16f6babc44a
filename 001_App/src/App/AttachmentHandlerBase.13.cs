/*
 * Builds an outgoing Submittal2 record from a project file's submittal data and supplies helpers
 * for its title, assignee name, user lookup and text cleanup. CreateRecord reads the submittal and
 * picks one approver contact. It resolves that contact's response to an AttributeOption through a
 * cached list, a loaded list or a lookup, and formats a comment text from the approver's name,
 * date and user. It then copies the submittal's own fields, specification section and type onto
 * the new record. The response list read through SubmittalResponsesCacheReader is state shared
 * between calls: options found by lookup are appended to it so later records can match them
 * without another lookup.
 */
using System;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// The response id and comment stay at DefaultPath.Value unless the submittal has more
        /// approvers than the FeatureFlags threshold and the chosen contact has a response. The
        /// remaining fields are set whether or not that holds.
        /// </summary>
        private Submittal2 CreateRecord(ProjectFile file)
        {
            Submittal submittal = ThreadRecordCast.AsThreadRecord(ProjectFileSourceDataReader.Invoke(file));
            string optionValue = DefaultPath.Value;
            string approvalText = DefaultPath.Value;
            DateTime emptyDate = default;
            if ((submittal != null ? ApproversReader.Call(submittal) : null) != null)
            {
                if (ApproverCountReader.Invoke(ApproversReader.Invoke(submittal)) > FeatureFlags.Get(14672))
                {
                    ContactMatchScope scope = new ContactMatchScope();
                    // First choice is, among approvers passing HasValidVersion, the one with the
                    // latest last-modified time, with ties going to the latest creation time. Each
                    // Selectors delegate is created on first use and kept in a static field for
                    // later calls.
                    Approver2 contact = ApproversReader.Invoke(submittal)
                        .Where(Selectors.ApprovedFilter ?? (Selectors.ApprovedFilter = new Func<Approver2, bool>(Selectors.Instance.HasValidVersion)))
                        .OrderByDescending(Selectors.LastModifiedSelector ?? (Selectors.LastModifiedSelector = new Func<Approver2, DateTime>(Selectors.Instance.GetLastModified)))
                        .ThenByDescending(Selectors.CreatedAtSelector ?? (Selectors.CreatedAtSelector = new Func<Approver2, DateTime>(Selectors.Instance.GetCreatedAt)))
                        .FirstOrDefault();
                    // Only when no approver passes the first filter does the fallback filter
                    // apply, ordered by latest update time and then by the optional date. Null
                    // optional dates sort after real ones in this descending order.
                    if (contact == null)
                    {
                        contact = ApproversReader.Invoke(submittal)
                            .Where(Selectors.FallbackFilter ?? (Selectors.FallbackFilter = new Func<Approver2, bool>(Selectors.Instance.IsFallbackCandidate)))
                            .OrderByDescending(Selectors.UpdatedAtSelector ?? (Selectors.UpdatedAtSelector = new Func<Approver2, DateTime>(Selectors.Instance.GetUpdatedAt)))
                            .ThenByDescending(Selectors.OptionalDateSelector ?? (Selectors.OptionalDateSelector = new Func<Approver2, DateTime?>(Selectors.Instance.GetOptionalDate)))
                            .FirstOrDefault();
                    }
                    scope.Contact = contact;
                    SubmittalResponse response = scope.Contact == null ? null : Approver2ResponseReader.Call(scope.Contact);
                    if (response != null)
                    {
                        // If the cached list has any entries, only that list is searched. When it
                        // is empty, the project's full option list is loaded through
                        // IssueQueryBuilder and searched instead.
                        AttributeOption option = (SubmittalResponsesCacheReader.Call(this).Any() ? SubmittalResponsesCacheReader.Call(this) : IssueQueryBuilder.Call(this).LoadItemGroups(AttachmentHandlerProjectReader.Call(this))).FirstOrDefault(new Func<AttributeOption, bool>(scope.MatchesContact));
                        if (option == null)
                        {
                            // A lookup is attempted only when the response has a non-empty name.
                            // It passes the project, that name and the response's considered flag
                            // rendered as text by ToBooleanText.
                            if (!StringNullOrEmptyChecker.Call(SubmittalResponseNameReader.Invoke(Approver2ResponseReader.Invoke(scope.Contact))))
                            {
                                try
                                {
                                    string text = ToBooleanText(SubmittalResponseConsideredReader.Invoke(Approver2ResponseReader.Invoke(scope.Contact)));
                                    option = IssueQueryBuilder.Call(this).FindItemGroup(AttachmentHandlerProjectReader.Call(this), SubmittalResponseNameReader.Invoke(Approver2ResponseReader.Invoke(scope.Contact)), text);
                                    if (option != null)
                                    {
                                        ListItemAppender.Invoke(SubmittalResponsesCacheReader.Call(this), option);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed lookup is logged as a warning with the response
                                    // name and exception message, and record creation continues.
                                    // The option keeps whatever value it had when the exception
                                    // was thrown.
                                    TwoValueWarningLogger.Invoke(AttachmentHandlerLogReader.Call(this), StringTable2.Get(79439), SubmittalResponseNameReader.Invoke(Approver2ResponseReader.Invoke(scope.Contact)), ExceptionMessageGetter.Invoke(ex));
                                }
                            }
                        }
                        optionValue = option != null ? AttributeOptionReader.Get(option) : DefaultPath.Value;
                        // The display name comes from FieldReader04 on the contact when that is
                        // non-empty, otherwise from the response name.
                        string name = !StringNullOrEmptyChecker.Call(FieldReader04.Invoke(scope.Contact)) ? FieldReader04.Invoke(scope.Contact) : SubmittalResponseNameReader.Invoke(Approver2ResponseReader.Invoke(scope.Contact));
                        DateTime approvedAt = FieldReader05.Invoke(scope.Contact);
                        DateTimeResetter.ResetValue(ref emptyDate);
                        DateTime date = DateInequality.Call(approvedAt, emptyDate) ? FieldReader05.Invoke(scope.Contact) : Clock.Call();
                        UserSummary user = ApproverUserReader.Invoke(scope.Contact);
                        // A missing user, or a user whose name reads as null, falls back to a
                        // fixed string-table entry.
                        string userName = (user == null ? null : UserSummaryNameReader.Call(user)) ?? StringTable2.Get(10181);
                        approvalText = ThreeValueFormatter.Call(StringTable2.Get(79540), name, date, userName);
                    }
                }
            }
            Submittal2 record = new Submittal2();
            Submittal2TitleSetter.Invoke(record, NormalizeUrl(submittal));
            SubmittalIdentifierSetter.Invoke(record, FieldReader01.Invoke(submittal));
            SubmittalLeadTimeSetter.Invoke(record, SubmittalLeadTimeReader.Invoke(submittal));
            SubmittalCustomIdentifierSetter.Invoke(record, SubmittalFormattedNumberReader.Invoke(submittal));
            Submittal2DescriptionSetter.Invoke(record, FieldReader02.Invoke(submittal));
            Submittal2ReceivedFromSubmitterSetter.Invoke(record, SubmittalReceivedDateReader.Invoke(submittal));
            SubmittalIdentifierSetter.Invoke(record, FieldReader01.Invoke(submittal));
            long id = default;
            // When LookupValue returns true it has written the revision into id through the ref
            // argument. Otherwise a FeatureFlags default is used.
            Submittal2RevisionSetter.Invoke(record, LookupValue.Call(FieldReader03.Invoke(submittal), ref id) ? id : FeatureFlags.Get(14676));
            Submittal2RequiredOnJobDateSetter.Invoke(record, InputMapper4.Invoke(submittal));
            SubmittalFileNameSetter.Invoke(record, SubmittalNumberReader.Invoke(submittal));
            Submittal2StatusSetter.Invoke(record, GetTranslatedText(SubmittalStatusNameReader.Invoke(SubmittalStatusReader.Invoke(submittal))));
            // The section is null-guarded, so a submittal without one gets DefaultPath.Value in
            // all three spec fields. SpecIdSetter receives the section number passed through
            // ServiceHolder077, while the spec identifier receives the number unchanged.
            SpecificationSection section = submittal == null ? null : SubmittalSpecificationSectionReader.Call(submittal);
            SpecIdSetter.Invoke(record, section == null ? DefaultPath.Value : ServiceHolder077.Invoke(SpecificationSectionNumberReader.Call(section)));
            Submittal2SpecIdentifierSetter.Invoke(record, section == null ? DefaultPath.Value : SpecificationSectionNumberReader.Call(section));
            Submittal2SpecTitleSetter.Invoke(record, section == null ? DefaultPath.Value : SpecificationSectionDescriptionReader.Call(section));
            Submittal2SpecIdentifierSetter.Invoke(record, section == null ? DefaultPath.Value : SpecificationSectionNumberReader.Call(section));
            SubmittalType2 submittalType = submittal == null ? null : FieldReader06.Call(submittal);
            // A missing type still goes through FindLocalizedValue, with DefaultPath.Value as its
            // input.
            SubmittalTypeSetter.Invoke(record, FindLocalizedValue(submittalType == null ? DefaultPath.Value : SubmittalType2NameReader.Call(submittalType)));
            Submittal2ResponseIdSetter.Invoke(record, optionValue);
            ResponseCommentSetter.Invoke(record, approvalText);
            return record;
        }
        /// <summary>
        /// Builds the record title from the submittal title, cut at a marker string when found,
        /// with the creator's name and creation date appended.
        /// </summary>
        private string NormalizeUrl(Submittal submittal)
        {
            string text = ProcoreSubmittalTitleReader.Invoke(submittal) ?? string.Empty;
            // A null title is treated as empty. The marker search uses a comparison mode taken
            // from FeatureFlags, and the title is shortened only when the found index is at least
            // the FeatureFlags threshold.
            int num = TextIndexFinder.Invoke(text, StringTable2.Get(79655), (StringComparison)FeatureFlags.Get(14680));
            if (num >= FeatureFlags.Get(14684))
            {
                text = CharTrimmer.Invoke(InstanceHolder0688.Invoke(text, FeatureFlags.Get(14688), num), Array.Empty<char>());
            }
            // The suffix is added only when a creator exists and has a non-empty name. The five
            // slots hold, in FeatureFlags order, the title, a separator, the creator name, a
            // separator and the formatted date, and are then concatenated.
            if (SubmittalCreatedByReader.Invoke(submittal) != null && !StringNullOrEmptyChecker.Call(UserSummaryNameReader.Invoke(SubmittalCreatedByReader.Invoke(submittal))))
            {
                DateTime dateTime = SubmittalCreatedAtReader.Invoke(submittal);
                // The creation date is formatted with a fixed string-table format and the culture
                // returned by CultureInfoProvider.
                string createdDate = DateFormatter.Call(ref dateTime, StringTable2.Get(79684), CultureInfoProvider.Call());
                string[] parts = StringArrayFactory.CreateStringArray(FeatureFlags.Get(14692));
                parts[FeatureFlags.Get(14696)] = text;
                parts[FeatureFlags.Get(14700)] = StringTable2.Get(79723);
                parts[FeatureFlags.Get(14704)] = UserSummaryNameReader.Invoke(SubmittalCreatedByReader.Invoke(submittal));
                parts[FeatureFlags.Get(14708)] = StringTable2.Get(79369);
                parts[FeatureFlags.Get(14712)] = createdDate;
                text = StringConcatenator.Call(parts);
            }
            return text;
        }
        /// <summary>
        /// Returns the first ball-in-court assignee's name. When that is empty, it falls back to
        /// the submittal manager's name. It returns null when the submittal or its manager is
        /// missing.
        /// </summary>
        private string ResolveLink(Submittal submittal)
        {
            string text;
            if (submittal == null)
            {
                text = DefaultPath.Value;
            }
            else
            {
                // The null-conditional call means a missing ball-in-court list yields a null
                // assignee rather than an exception.
                Assignee2 assignee = SubmittalBallInCourtReader.Call(submittal)?.FirstOrDefault();
                text = assignee == null ? DefaultPath.Value : AssigneeNameReader.Call(assignee);
            }
            if (!StringNullOrEmptyChecker.Call(text))
            {
                return text;
            }
            if (submittal == null)
            {
                return null;
            }
            UserSummary userSummary = SubmittalManagerUserReader.Call(submittal);
            if (userSummary == null)
            {
                return null;
            }
            return UserSummaryNameReader.Call(userSummary);
        }
        /// <summary>
        /// Returns the id of the first project user accepted by scope.MatchesText. It returns null
        /// for empty text, a missing user list or no match.
        /// </summary>
        private string FindItemValue(string text)
        {
            TextMatchScope scope = new TextMatchScope();
            scope.Text = text;
            if (StringNullOrEmptyChecker.Call(scope.Text))
            {
                return null;
            }
            User2 user = AttachmentHandlerProjectUsersReader.Call(this)?.FirstOrDefault(new Func<User2, bool>(scope.MatchesText));
            if (user == null)
            {
                return null;
            }
            return User2IdReader.Call(user);
        }
        /// <summary>
        /// Null or whitespace input gives an empty string. Otherwise the value is lower-cased,
        /// passed through four string-table replacements in order, and trimmed using a one-element
        /// character array built from FeatureFlags.
        /// </summary>
        private static string StripMarkup(string value)
        {
            if (StringNullOrWhiteSpaceChecker.Call(value))
            {
                return string.Empty;
            }
            string text = StringReplacer.Invoke(StringReplacer.Invoke(StringReplacer.Invoke(StringReplacer.Invoke(LowerCaser.Invoke(value), StringTable2.Get(23353), ""), StringTable2.Get(10358), ""), StringTable2.Get(79750), StringTable2.Get(79753)), StringTable2.Get(33653), "");
            char[] array = CharArrayFactory.CreateArray(FeatureFlags.Get(14716));
            array[FeatureFlags.Get(14720)] = (char)FeatureFlags.Get(14724);
            return CharTrimmer.Invoke(text, array);
        }
    }
}
