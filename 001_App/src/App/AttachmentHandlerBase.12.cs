/*
 * Builds new Issue5 and Submittal2 records from existing records or from project files, and picks
 * name strings from candidate lists. The two selector methods share one pattern: a small holder
 * object carries the search key, its predicate is handed to FirstOrDefault, and the first entry is
 * the fallback. CreateIssueRecord and CreateAttachmentRecord both produce an Issue5 in which a
 * non-null status override takes precedence over the status read from the source.
 * CreateAttachmentRecord also assembles question text and an answer description from string parts.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System;
using System.Globalization;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Chooses an entry from GetFileNames for a status code. When FlagChecker accepts the
        /// status against the status named by ConstantTable entry 14604, it tries
        /// Selectors.MatchesRfiStatus and then MatchesOtherRfiStatus, and it can return null if
        /// neither matches. Otherwise it returns the first entry that holder.MatchesStatus accepts,
        /// or else the first entry, so it gives null only when the list is empty.
        /// </summary>
        private string ResolveFileName(string statusCode)
        {
            // The holder stores the status so that its instance method can serve as the
            // FirstOrDefault predicate.
            var holder = new FileNameHolder();
            holder.Status = statusCode;
            var responses = GetFileNames();
            if (FlagChecker.Call(holder.Status, ((ForgeRFIStatuses)ConstantTable.Get(14604)).ToString()))
            {
                var found = responses.FirstOrDefault(Selectors.Instance.MatchesRfiStatus);
                return found == null ? responses.FirstOrDefault(Selectors.Instance.MatchesOtherRfiStatus) : found;
            }
            else
                return responses.FirstOrDefault(holder.MatchesStatus) ?? responses.FirstOrDefault();
        }

        /// <summary>
        /// Uses the same holder-and-fallback pattern over GetAllNames: the first name that
        /// MatchesFilter accepts, or else the first name; the result is null only when there are no
        /// names.
        /// </summary>
        private string SelectDocumentName(string filter)
        {
            var holder = new NameSearchHolder();
            holder.Filter = filter;
            var names = GetAllNames();
            return names.FirstOrDefault(holder.MatchesFilter) ?? names.FirstOrDefault();
        }

        /// <summary>
        /// Copies status, title, question, cost impact, priority, reference and summary from the
        /// source into a fresh Issue5. The status override is used whenever it is non-null.
        /// </summary>
        private Issue5 CreateIssueRecord(Issue5 source, string statusOverride, DateTime referenceDate)
        {
            var status = statusOverride ?? Issue5StatusReader.Invoke(source);
            var record = new Issue5();
            Issue5StatusSetter.Invoke(record, status);
            Issue5TitleSetter.Invoke(record, Issue5TitleReader.Invoke(source));
            Issue5QuestionSetter.Invoke(record, Issue5QuestionReader.Invoke(source));
            // The due date is kept in a local because NullableDateHelper takes it by ref together
            // with referenceDate, and its result becomes the change date.
            DateTime? changeDate = ChangeDueDateReader.Call(source);
            ChangeDateWriter.Invoke(record, NullableDateHelper.Call(ref changeDate, referenceDate));
            Issue5CostImpactSetter.Invoke(record, Issue5CostImpactReader.Invoke(source));
            RfiPrioritySetter.Invoke(record, Issue5PriorityReader.Invoke(source));
            ChangeWriter1.Invoke(record, Issue5ReferenceReader.Invoke(source));
            SummaryWriter.Invoke(record, SingletonHolder0297.Invoke(source));
            return record;
        }

        /// <summary>
        /// Reads the Rfi from the project file's source data. ResolveFileName runs on the trimmed
        /// RFI status even when an override is given. The out description is assigned on every path
        /// and is null when FlagChecker accepts the final status against ConstantTable entry 14632.
        /// </summary>
        private Issue5 CreateAttachmentRecord(ProjectFile projectFile, string statusOverride, DateTime referenceDate, out string description)
        {
            Rfi rfi = OpaqueTryCastE.TryCast(ProjectFileSourceDataReader.Invoke(projectFile));
            string resolvedStatus = ResolveFileName(DocumentClient3.TrimFolderName(ProcoreRfiStatusReader.Invoke(rfi)));
            string status = statusOverride ?? resolvedStatus;
            // Only the first question is used, and question is null when the RFI has none.
            RfiQuestion question = RfiQuestionsReader.Invoke(rfi).FirstOrDefault();
            DateTime date;
            string questionText;
            // If the creator name check passes, the text is only the question body: QuestionBody,
            // then RfiQuestionBodyReader, then QuestionTitle. With no question, the check runs on
            // DefaultPath.Value.
            if (StringNullOrEmptyChecker.Call(question != null ? RfiQuestionCreatorNameReader.Call(question) : DefaultPath.Value))
            {
                questionText = (question != null ? QuestionBody.Invoke(question) : null)
                    ?? (question != null ? RfiQuestionBodyReader.Call(question) : null)
                    ?? (question != null ? QuestionTitle.Invoke(question) : DefaultPath.Value);
            }
            else
            {
                // The slots, filled in the order set by the ConstantTable indexes, are body, a
                // fixed string, creator name, a fixed string and the formatted creation date;
                // StringConcatenator joins them.
                string[] parts = StringArrayFactory.CreateStringArray(ConstantTable.Get(14608));
                parts[ConstantTable.Get(14612)] = (question != null ? QuestionBody.Invoke(question) : null)
                    ?? (question != null ? RfiQuestionBodyReader.Call(question) : null)
                    ?? (question != null ? QuestionTitle.Invoke(question) : null);
                parts[ConstantTable.Get(14616)] = StringTable.Get(79346);
                parts[ConstantTable.Get(14620)] = question != null ? RfiQuestionCreatorNameReader.Call(question) : null;
                parts[ConstantTable.Get(14624)] = StringTable.Get(79369);
                if (question != null)
                {
                    // The shared date local is needed because DateFormatter takes its date by ref.
                    date = RfiQuestionCreatedAtReader.Invoke(question);
                    parts[ConstantTable.Get(14628)] = DateFormatter.Call(ref date, StringTable.Get(73772), CultureInfoProvider.Call());
                }
                else
                    parts[ConstantTable.Get(14628)] = "";
                questionText = StringConcatenator.Call(parts);
            }

            // Answers are ordered by the deletion flag and then by newest modified date, and the
            // first is kept. There is no answer when there is no question.
            RfiAnswer answer = question == null ? null : QuestionAnswers.Call(question)
                .OrderByDescending(Selectors.Instance.IsDeletedItem)
                .ThenByDescending(Selectors.Instance.GetModifiedDate)
                .FirstOrDefault();

            // The description is built like the question text, from answer body (AnswerReader1,
            // then RfiAnswerBodyReader), a fixed string, answer creator and formatted creation
            // date; every slot but the fixed strings is null or empty when there is no answer.
            if (!FlagChecker.Call(status, ((ForgeRFIStatuses)ConstantTable.Get(14632)).ToString()))
            {
                string[] parts = StringArrayFactory.CreateStringArray(ConstantTable.Get(14636));
                parts[ConstantTable.Get(14640)] = (answer != null ? AnswerReader1.Call(answer) : null)
                    ?? (answer != null ? RfiAnswerBodyReader.Call(answer) : null);
                parts[ConstantTable.Get(14644)] = StringTable.Get(79378);
                parts[ConstantTable.Get(14648)] = answer != null ? RfiAnswerCreatorNameReader.Call(answer) : null;
                parts[ConstantTable.Get(14652)] = StringTable.Get(79369);
                if (answer != null)
                {
                    date = RfiAnswerCreatedAtReader.Invoke(answer);
                    parts[ConstantTable.Get(14656)] = DateFormatter.Call(ref date, StringTable.Get(73772), CultureInfoProvider.Call());
                }
                else
                    parts[ConstantTable.Get(14656)] = "";
                description = StringConcatenator.Call(parts);
            }
            else
                description = null;

            var record = new Issue5();
            Issue5StatusSetter.Invoke(record, status);
            Issue5TitleSetter.Invoke(record, RfiNameReader.Invoke(rfi));
            Issue5QuestionSetter.Invoke(record, questionText);
            // A due-date string on the RFI is parsed with the styles from ConstantTable entry
            // 14668 and a null provider. Without one, the change date is referenceDate plus the
            // day count from ConstantTable.GetValue(14660).
            ChangeDateWriter.Invoke(record, RfiDueDateReader.Invoke(rfi) != null
                ? DateTimeStyleParser.Call(RfiDueDateReader.Invoke(rfi), null, (DateTimeStyles)ConstantTable.Get(14668))
                : DaysAdder.Call(ref referenceDate, ConstantTable.GetValue(14660)));
            // Cost impact and schedule impact each pass through ValidateFolderName, and the
            // schedule impact is written through RfiPrioritySetter.
            Issue5CostImpactSetter.Invoke(record, DocumentClient3.ValidateFolderName(RfiImpactValueReader.Invoke(RfiCostImpactReader.Invoke(rfi))));
            RfiPrioritySetter.Invoke(record, DocumentClient3.ValidateFolderName(RfiImpactValueReader.Invoke(RfiScheduleImpactReader.Invoke(rfi))));
            ChangeWriter1.Invoke(record, RfiReader1.Invoke(rfi));

            Summary summary;
            // An empty RFI path yields SummaryDefaults.Value; otherwise a new Summary is named
            // with that path.
            if (StringNullOrEmptyChecker.Call(RfiPathReader.Invoke(rfi)))
                summary = SummaryDefaults.Value;
            else
            {
                summary = new Summary();
                SummaryNameSetter.Invoke(summary, RfiPathReader.Invoke(rfi));
            }
            SummaryWriter.Invoke(record, summary);
            return record;
        }

        /// <summary>
        /// Copies submittal fields into a fresh Submittal2 as the setter pairs dictate, for example
        /// updated-at into ReceivedFromSubmitter and created-at into RequiredOnJobDate, then sets
        /// the submittal type name.
        /// </summary>
        private Submittal2 BuildLinkedRecords(Submittal2 source)
        {
            // The scope keeps the source so that MatchesName can compare candidate types against
            // it.
            var scope = new NameMatchScope();
            scope.Source = source;
            var file = new Submittal2();
            Submittal2TitleSetter.Invoke(file, SubmittalTitleAccessor.Invoke(scope.Source));
            SubmittalIdentifierSetter.Invoke(file, Submittal2IdentifierReader.Invoke(scope.Source));
            SubmittalLeadTimeSetter.Invoke(file, Submittal2RevisionReader.Invoke(scope.Source));
            SubmittalCustomIdentifierSetter.Invoke(file, Submittal2TypeIdReader.Invoke(scope.Source));
            Submittal2DescriptionSetter.Invoke(file, Submittal2DescriptionReader.Invoke(scope.Source));
            Submittal2ReceivedFromSubmitterSetter.Invoke(file, Submittal2UpdatedAtReader.Invoke(scope.Source));
            Submittal2DueDateSetter.Invoke(file, SubmittalDueDateReader.Invoke(scope.Source));
            Submittal2RevisionSetter.Invoke(file, SubmittalRevisionReader.Invoke(scope.Source));
            Submittal2RequiredOnJobDateSetter.Invoke(file, Submittal2CreatedAtReader.Invoke(scope.Source));
            SubmittalFileNameSetter.Invoke(file, SubmittalTitleSource.Invoke(scope.Source));
            Submittal2StatusSetter.Invoke(file, Submittal2StatusReader.Invoke(scope.Source));
            SpecIdSetter.Invoke(file, Submittal2SpecIdReader.Invoke(scope.Source));
            Submittal2SubsectionSetter.Invoke(file, Submittal2SubsectionReader.Invoke(scope.Source));
            Submittal2SpecTitleSetter.Invoke(file, Submittal2SpecTitleReader.Invoke(scope.Source));
            Submittal2SpecIdentifierSetter.Invoke(file, Submittal2SpecIdentifierReader.Invoke(scope.Source));

            // MarigoldSlot.Call(this) is called twice. The name comes from the first type that
            // MatchesName accepts, and if that type is missing or its value is null, from the
            // first type in the list.
            SubmittalType header = MarigoldSlot.Call(this).FirstOrDefault(scope.MatchesName);
            string name = (header != null ? SubmittalTypeValueReader.Invoke(header) : null)
                ?? SubmittalTypeValueReader.Invoke(MarigoldSlot.Call(this).FirstOrDefault());
            SubmittalTypeSetter.Invoke(file, name);
            return file;
        }
    }
}
