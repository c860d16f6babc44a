/*
 * Merges an incoming Submittal2 into an existing one and sends the result through a scope object's
 * query delegate, alongside helpers that test whether an item is empty and that look up a stored
 * property for an item. Both merge methods build a scope that holds this handler and the output of
 * RemoveMatchingProperties on incoming and existing, then copy the existing Id onto that scope
 * item. Each then hands the scope's query method to ExecuteWithRetry, which logs any failure and
 * rethrows it. TryGetPropertyValue wraps FindProperty and turns either its response or an
 * exception into a details string and a result derived from a flag.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Before querying, this patches a few fields on the merged item, and it skips the query
        /// entirely when IsPrimitiveValue reports the item empty.
        /// </summary>
        private Submittal2 MergeProperties(Submittal2 existing, Submittal2 incoming)
        {
            AttachmentHandlerBase.ItemQueryScope scope = new AttachmentHandlerBase.ItemQueryScope();
            scope.Owner = this;
            // The scope keeps this item, so the edits below are in place when scope.QueryItem
            // later runs.
            scope.Item = Talnelia._360Sync.WindowsSync.Utils.ObjectManipulationHelper.RemoveMatchingProperties<Submittal2>(incoming, existing);
            // The Id comes from existing, not incoming, so the merged item carries the existing
            // record's identity.
            Submittal2IdSetter.Invoke(scope.Item, Submittal2IdReader.Invoke(existing));
            // Two conditions must hold before BallInCourtNote is set to DefaultPath.Flag. The
            // merged description must pass FlagChecker against the converted mode, and existing
            // must hold a non-empty description that SuffixMatcher accepts for that same mode.
            if (FlagChecker.Call(Submittal2DescriptionAccessor.Invoke(scope.Item), AttributeConverter.Invoke(ModeAccessor.Call(this))))
            {
                if (!StringNullOrEmptyChecker.Call(Submittal2DescriptionAccessor.Invoke(existing)))
                {
                    if (SuffixMatcher.Call(Submittal2DescriptionAccessor.Invoke(existing), AttributeConverter.Invoke(ModeAccessor.Call(this))))
                    {
                        BallInCourtNoteSetter.Invoke(scope.Item, DefaultPath.Flag);
                    }
                }
            }
            // The spec id follows the same pattern as the description block above, but it sets the
            // ball-in-court type instead.
            if (FlagChecker.Call(Submittal2SpecIdReader.Invoke(scope.Item), AttributeConverter.Invoke(ModeAccessor.Call(this))))
            {
                if (!StringNullOrEmptyChecker.Call(Submittal2SpecIdReader.Invoke(existing)))
                {
                    if (SuffixMatcher.Call(Submittal2SpecIdReader.Invoke(existing), AttributeConverter.Invoke(ModeAccessor.Call(this))))
                    {
                        Submittal2BallInCourtTypeSetter.Invoke(scope.Item, DefaultPath.Flag);
                    }
                }
            }
            // When a spec id survives the merge but the subsection does not, the subsection is
            // copied from incoming so both end up on the item.
            if (Submittal2SpecIdReader.Invoke(scope.Item) != null)
            {
                if (Submittal2SubsectionAccessor.Invoke(scope.Item) == null)
                {
                    Submittal2SubsectionSetter.Invoke(scope.Item, Submittal2SubsectionAccessor.Invoke(incoming));
                }
            }
            // A surviving description likewise pulls in incoming's reference when the merged item
            // has none.
            if (Submittal2DescriptionAccessor.Invoke(scope.Item) != null && ReferenceReader.Invoke(scope.Item) == null)
            {
                ReferenceWriter.Invoke(scope.Item, ReferenceReader.Invoke(incoming));
            }
            // If nothing meaningful remains, no query is made. The incoming title is logged and
            // existing is returned unchanged.
            if (IsPrimitiveValue(scope.Item))
            {
                InfoLogger.Invoke(AttachmentHandlerLogReader.Call(this), ThreeStringConcatenator.Call(StringTable2.Get(80202), SubmittalTitleSource.Invoke(incoming), StringTable2.Get(80295)));
                return existing;
            }
            // The context string wraps the incoming title between two table strings.
            // ExecuteWithRetry uses it only in its warning logs.
            return this.ExecuteWithRetry<Submittal2>(new Func<Submittal2>(scope.QueryItem), ThreeStringConcatenator.Call(StringTable2.Get(80336), SubmittalTitleSource.Invoke(incoming), StringTable2.Get(10441)));
        }

        /// <summary>
        /// Unlike MergeProperties, this does no field patching and no emptiness check. The
        /// parameters travel on the scope for QueryWithParameters to use.
        /// </summary>
        private Submittal2 MergePropertiesWithValues(Submittal2 existing, Submittal2 incoming, System.Collections.Generic.Dictionary<string, object> parameters)
        {
            AttachmentHandlerBase.ParameterQueryScope scope = new AttachmentHandlerBase.ParameterQueryScope();
            scope.Owner = this;
            scope.Parameters = parameters;
            scope.Item = Talnelia._360Sync.WindowsSync.Utils.ObjectManipulationHelper.RemoveMatchingProperties<Submittal2>(incoming, existing);
            Submittal2IdSetter.Invoke(scope.Item, Submittal2IdReader.Invoke(existing));
            return this.ExecuteWithRetry<Submittal2>(new Func<Submittal2>(scope.QueryWithParameters), ThreeStringConcatenator.Call(StringTable2.Get(80425), SubmittalTitleSource.Invoke(incoming), StringTable2.Get(10441)));
        }

        /// <summary>
        /// The action is invoked once. Every exception is logged and rethrown with a bare throw, so
        /// the caller receives the original exception and stack trace.
        /// </summary>
        private T ExecuteWithRetry<T>(System.Func<T> action, string context)
        {
            try
            {
                return action.Invoke();
            }
            catch (System.Net.WebException webException)
            {
                // If the failed response carries the header named by StringTable2.Get(13048), that
                // header's value is logged with the context. Otherwise the log holds the context
                // joined to the exception message.
                if (ResponseHeaderPresenceChecker.Invoke(WebExceptionResponseReader.Invoke(webException), StringTable2.Get(13048)))
                {
                    WarningLogger.Invoke(AttachmentHandlerLogReader.Call(this), InstanceHolder1332.Format(StringTable2.Get(80593), context, WebResponseHeaderReader.Invoke(WebExceptionResponseReader.Invoke(webException), StringTable2.Get(13048))));
                }
                else
                {
                    WarningLogger.Invoke(AttachmentHandlerLogReader.Call(this), ThreeStringConcatenator.Call(context, StringTable2.Get(50836), ExceptionMessageGetter.Invoke(webException)));
                }
                throw;
            }
            catch (System.Exception exception)
            {
                // Non-web exceptions get a formatted warning that holds only the exception
                // message, not the context.
                WarningFormatLogger.Invoke(AttachmentHandlerLogReader.Call(this), StringTable2.Get(80630), ExceptionMessageGetter.Invoke(exception));
                throw;
            }
        }

        /// <summary>
        /// The checks are nested, so the first non-empty field ends the descent. For example, an
        /// item with a title falls out at once and returns FeatureFlags.Get(14780) != 0. A null
        /// item returns FeatureFlags.Get(14784) != 0 instead.
        /// </summary>
        private bool IsPrimitiveValue(Submittal2 item)
        {
            if (item != null)
            {
                if (StringNullOrEmptyChecker.Call(SubmittalTitleSource.Invoke(item)))
                {
                    if (StringNullOrEmptyChecker.Call(SubmittalTitleAccessor.Invoke(item)))
                    {
                        if (StringNullOrEmptyChecker.Call(Submittal2TypeIdReader.Invoke(item)))
                        {
                            if (StringNullOrEmptyChecker.Call(Submittal2StatusReader.Invoke(item)))
                            {
                                if (StringNullOrEmptyChecker.Call(Submittal2TypeReader.Invoke(item)))
                                {
                                    if (StringNullOrEmptyChecker.Call(Submittal2SpecIdReader.Invoke(item)))
                                    {
                                        if (StringNullOrEmptyChecker.Call(SingletonHolder1337.Invoke(item)))
                                        {
                                            if (StringNullOrEmptyChecker.Call(Submittal2SpecIdReader.Invoke(item)))
                                            {
                                                if (StringNullOrEmptyChecker.Call(Submittal2DescriptionAccessor.Invoke(item)))
                                                {
                                                    // The revision counts only when NullableChecker
                                                    // returns false for it. After that, each of the
                                                    // three dates must be rejected by
                                                    // NullablePresenceChecker.
                                                    System.Nullable<System.Int64> id = Submittal2RevisionReader.Invoke(item);
                                                    if (!NullableChecker.Call(ref id))
                                                    {
                                                        // The single date variable is reused for the
                                                        // updated, due and created dates, because each check
                                                        // only needs the current value.
                                                        System.Nullable<System.DateTime> date = Submittal2UpdatedAtReader.Invoke(item);
                                                        if (!NullablePresenceChecker.Call(ref date))
                                                        {
                                                            date = SubmittalDueDateReader.Invoke(item);
                                                            if (!NullablePresenceChecker.Call(ref date))
                                                            {
                                                                date = Submittal2CreatedAtReader.Invoke(item);
                                                                if (!NullablePresenceChecker.Call(ref date))
                                                                {
                                                                    // Only an item that passes every check above reaches
                                                                    // this point. Its result is an equality test of
                                                                    // SubmittalRevisionReader against
                                                                    // FeatureFlags.Get(14776).
                                                                    return SubmittalRevisionReader.Invoke(item) == FeatureFlags.Get(14776);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This is reached when any string or nullable check above fails.
                return FeatureFlags.Get(14780) != 0;
            }
            return FeatureFlags.Get(14784) != 0;
        }

        /// <summary>
        /// This does the same emptiness test for Issue5, using its title, question, status,
        /// reference, manager id and priority fields. It returns a flag-based value when any field
        /// is non-empty or when the item is null.
        /// </summary>
        private bool IsPrimitiveValue(Issue5 item)
        {
            if (item != null)
            {
                if (StringNullOrEmptyChecker.Call(Issue5TitleReader.Invoke(item)))
                {
                    if (StringNullOrEmptyChecker.Call(Issue5QuestionReader.Invoke(item)))
                    {
                        if (StringNullOrEmptyChecker.Call(Issue5StatusReader.Invoke(item)))
                        {
                            if (StringNullOrEmptyChecker.Call(Issue5StatusReader.Invoke(item)))
                            {
                                if (StringNullOrEmptyChecker.Call(Issue5ReferenceReader.Invoke(item)))
                                {
                                    if (StringNullOrEmptyChecker.Call(Issue5ManagerIdReader.Invoke(item)))
                                    {
                                        if (StringNullOrEmptyChecker.Call(Issue5PriorityReader.Invoke(item)))
                                        {
                                            // When every field checked above is empty, the result
                                            // is the checker's answer for the manager id.
                                            return StringNullOrEmptyChecker.Call(Issue5ManagerIdReader.Invoke(item));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return FeatureFlags.Get(14788) != 0;
            }
            return FeatureFlags.Get(14792) != 0;
        }

        /// <summary>
        /// This gets its response from the builder that IssueQueryBuilder returns for this handler,
        /// scoped by the handler's project and the given item id and property name.
        /// </summary>
        private ErrorResponse FindProperty(string itemId, string propertyName)
        {
            return IssueQueryBuilder.Call(this).GetStorageLocation(AttachmentHandlerProjectReader.Call(this), itemId, propertyName);
        }

        private bool TryGetPropertyValue(string itemId, string propertyName, out string details)
        {
            // details starts out empty, so the FlagChecker branch below returns with an empty
            // string.
            details = string.Empty;
            try
            {
                ErrorResponse response = FindProperty(itemId, propertyName);
                string status;
                // A null response, or a response with a null title, gives a null status before it
                // is compared.
                if (response == null)
                {
                    status = null;
                }
                else
                {
                    string rawStatus = ErrorResponseTitleReader.Call(response);
                    status = rawStatus == null ? null : StringConverter.Call(rawStatus);
                }
                // The title passes through StringConverter and is then compared by FlagChecker
                // with StringTable2.Get(10663). A match returns FeatureFlags.Get(14796) != 0
                // without filling details.
                if (FlagChecker.Call(status, StringTable2.Get(10663)))
                {
                    return FeatureFlags.Get(14796) != 0;
                }
                // Otherwise details describes the response through FormatSourceList.
                details = FormatSourceList(response);
                return FeatureFlags.Get(14800) != 0;
            }
            catch (System.Net.WebException webException)
            {
                // A web exception with no response is described by its message alone. One that has
                // a response is passed to DescribeWebException.
                details = WebExceptionResponseReader.Invoke(webException) == null
                    ? SingletonHolder0849.Call(StringTable2.Get(80691), ExceptionMessageGetter.Invoke(webException))
                    : DescribeWebException(webException);
                return FeatureFlags.Get(14804) != 0;
            }
            catch (System.Exception exception)
            {
                // Every other exception is formatted with a different table string. The method
                // never throws from here, so callers read the outcome through details and the
                // returned flag.
                details = SingletonHolder0849.Call(StringTable2.Get(80740), ExceptionMessageGetter.Invoke(exception));
                return FeatureFlags.Get(14808) != 0;
            }
        }
    }
}
