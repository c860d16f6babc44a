/*
 * Finds or creates the remote contract that matches one sync entry and returns that contract's id,
 * passed through ExpiryWrapper. The method lists the project's documents through the connection's
 * API client and picks a match with a SyncItemFilter whose parent context is the entry. If a match
 * exists and the entry carries a payment application, it compares title, status, description and
 * four dates one field at a time. It gathers the differences in a SyncReport and uploads the
 * report only if the changed flag ends up set. If nothing matches, it builds a Subcontract from
 * the entry's contract or, failing that, from its payment application, creates it remotely and
 * returns the new id. If the entry has neither source, it returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talnelia._360Sync.Platform.Extension;
using App;

namespace Talnelia._360Sync.WindowsSync
{
    public partial class FileSync : IIntegration
    {
        /// <summary>
        /// The project id read from syncMapping is used for the listing, the update and the create,
        /// so all three remote calls act on the same project. All later reads of the entry go
        /// through filter.parentContext, which is set to item.
        /// </summary>
        private string ResolveSyncPath(ProcoreSyncConnection connection, ConfigFileSyncMapping syncMapping, ContractSyncEntry item)
        {
            // A shared scratch value that starts as null. The vendor and contractor branches each
            // pass it to NullableLongResetter before copying it out, so a missing reference on
            // either side yields whatever the reset leaves in it.
            long? emptyId = default;
            SyncItemFilter filter = new SyncItemFilter();
            filter.parentContext = item;
            long projectId = IdParser.Call(IdentifierConverter.Invoke(MappingProvider.Invoke(syncMapping)));
            // The whole document list is fetched once per call, and matching happens in memory
            // against that list.
            IEnumerable<Contract> existingContracts = ProcoreApiClientReader.Invoke(connection).Organisations.ListDocuments(projectId);
            Contract existingContract;
            // An entry whose payment application has a non-empty number is matched with
            // IsInParent. An entry with no payment application, or one whose number is null or
            // empty, is matched with IsParentOf. FirstOrDefault returns the first hit in listing
            // order, so if several documents match, the earliest listed wins. It yields null when
            // none match.
            if (ContractSyncEntryForgeContractReader.Invoke(filter.parentContext) != null &&
                !StringNullOrEmptyChecker.Call(PaymentNumberProxy.Invoke(ContractSyncEntryForgeContractReader.Invoke(filter.parentContext))))
            {
                existingContract = existingContracts.FirstOrDefault(filter.IsInParent);
            }
            else
            {
                existingContract = existingContracts.FirstOrDefault(filter.IsParentOf);
            }

            // A matched contract always returns its id here, whether or not an update was sent.
            // Entries without a payment application skip the whole comparison and only log.
            if (existingContract != null)
            {
                InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14159), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(15005)));
                if (ContractSyncEntryForgeContractReader.Invoke(filter.parentContext) != null)
                {
                    // The flag starts from a configured value, and each detected difference
                    // reassigns it from another configured value. Whether the upload happens
                    // therefore depends on the last assignment reached, not on how many fields
                    // differ.
                    bool changed = FeatureFlags.GetInt(3312) != 0;
                    // The report only gets the setters for fields found to differ, so the upload
                    // carries just those values against the matched contract.
                    SyncReport report = new SyncReport();
                    PaymentApplication payment = ContractSyncEntryForgeContractReader.Invoke(filter.parentContext);

                    // The title is compared only when the payment name is non-empty, so an empty
                    // or null name never overwrites the remote title.
                    if (!StringNullOrEmptyChecker.Call(PaymentNameReader.Invoke(payment)))
                    {
                        if (!StringComparisonEquality.Invoke(PaymentNameReader.Invoke(payment), ContractTitleReader.Invoke(existingContract), (StringComparison)FeatureFlags.GetInt(3316)))
                        {
                            // The message array's size and slot positions come from configuration.
                            // The five assigned slots alternate fixed text with the old title and
                            // the new name, and are then joined into one log line.
                            string[] titleMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3320));
                            titleMessage[FeatureFlags.GetInt(3324)] = StringTable2.Get(15088);
                            titleMessage[FeatureFlags.GetInt(3328)] = ContractTitleReader.Invoke(existingContract);
                            titleMessage[FeatureFlags.GetInt(3332)] = StringTable2.Get(10923);
                            titleMessage[FeatureFlags.GetInt(3336)] = PaymentNameReader.Invoke(payment);
                            titleMessage[FeatureFlags.GetInt(3340)] = StringTable2.Get(15147);
                            InfoLogger.Invoke(logger, StringConcatenator.Call(titleMessage));
                            ReportTitleSetterProxy.Invoke(report, PaymentNameReader.Invoke(payment));
                            changed = FeatureFlags.GetInt(3344) != 0;
                        }
                    }

                    // The payment status goes through ResolveFileKind before the comparison, so
                    // the mapped value is compared with the contract's stored status. A null on
                    // either side becomes an empty string: if ResolveFileKind returns null and the
                    // contract status is null, both are "" and no change is recorded.
                    string newStatus = ResolveFileKind(PaymentApplicationStatusReader.Invoke(payment)) ?? "";
                    string oldStatus = ContractStatusReader.Invoke(existingContract) ?? "";
                    if (!StringComparisonEquality.Invoke(newStatus, oldStatus, (StringComparison)FeatureFlags.GetInt(3348)))
                    {
                        // The report receives the mapped status, which is "" when the mapping
                        // returned null.
                        ReportStatusSetterProxy.Invoke(report, newStatus);
                        changed = FeatureFlags.GetInt(3352) != 0;
                        string[] statusMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3356));
                        statusMessage[FeatureFlags.GetInt(3360)] = StringTable2.Get(14355);
                        statusMessage[FeatureFlags.GetInt(3364)] = oldStatus;
                        statusMessage[FeatureFlags.GetInt(3368)] = StringTable2.Get(10923);
                        statusMessage[FeatureFlags.GetInt(3372)] = newStatus;
                        statusMessage[FeatureFlags.GetInt(3376)] = StringTable2.Get(10441);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(statusMessage));
                    }

                    string newDescription = PaymentApplicationDescriptionReader.Invoke(payment) ?? "";
                    string oldDescription = ContractDescriptionReader.Invoke(existingContract) ?? "";
                    // The description is compared by equality. Any difference in the text counts
                    // as a change.
                    if (!StringEquality.Call(newDescription, oldDescription, (StringComparison)FeatureFlags.GetInt(3380)))
                    {
                        // The comparison uses the raw description, but the report receives the
                        // StripHtml result. The payment's description is read again here instead
                        // of reusing newDescription, so a null description reaches StripHtml as
                        // null rather than as "".
                        SyncReportDescriptionSetter.Invoke(report, StripHtml(PaymentApplicationDescriptionReader.Invoke(payment)));
                        changed = FeatureFlags.GetInt(3384) != 0;
                        InfoLogger.Invoke(logger, StringTable2.Get(14416));
                    }

                    // Both sides go through FormatNullableDateValue so that formatted strings are
                    // compared. The payment date is text and is parsed first, while the contract
                    // side is already a date value. Two dates written differently but formatting
                    // to the same string count as unchanged.
                    string newFirstDate = FormatNullableDateValue(ParseNullableDate(PaymentApplicationPlannedCompletionDateReader.Invoke(payment)));
                    string oldFirstDate = FormatNullableDateValue(ContractEstimatedCompletionDateReader.Invoke(existingContract));
                    // As with the description, an equality test decides whether the date changed.
                    // A null on either side becomes an empty string, so a missing date differs
                    // from a set one.
                    if (!StringEquality.Call(newFirstDate ?? "", oldFirstDate ?? "", (StringComparison)FeatureFlags.GetInt(3388)))
                    {
                        // The report gets the formatted string, not the payment's raw date text.
                        SyncReportEstimatedCompletionDateSetter.Invoke(report, newFirstDate);
                        changed = FeatureFlags.GetInt(3392) != 0;
                        string[] firstDateMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3396));
                        firstDateMessage[FeatureFlags.GetInt(3400)] = StringTable2.Get(14473);
                        firstDateMessage[FeatureFlags.GetInt(3404)] = oldFirstDate;
                        firstDateMessage[FeatureFlags.GetInt(3408)] = StringTable2.Get(10923);
                        firstDateMessage[FeatureFlags.GetInt(3412)] = newFirstDate;
                        firstDateMessage[FeatureFlags.GetInt(3416)] = StringTable2.Get(10441);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(firstDateMessage));
                    }

                    // The same parse, format and compare pattern is applied to the actual
                    // completion date. Its change also reassigns the shared flag.
                    string newSecondDate = FormatNullableDateValue(ParseNullableDate(PaymentApplicationActualCompletionDateReader.Invoke(payment)));
                    string oldSecondDate = FormatNullableDateValue(ContractActualCompletionDateReader.Invoke(existingContract));
                    if (!StringEquality.Call(newSecondDate ?? "", oldSecondDate ?? "", (StringComparison)FeatureFlags.GetInt(3420)))
                    {
                        SyncReportActualCompletionDateSetter.Invoke(report, newSecondDate);
                        changed = FeatureFlags.GetInt(3424) != 0;
                        string[] secondDateMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3428));
                        secondDateMessage[FeatureFlags.GetInt(3432)] = StringTable2.Get(15198);
                        secondDateMessage[FeatureFlags.GetInt(3436)] = oldSecondDate;
                        secondDateMessage[FeatureFlags.GetInt(3440)] = StringTable2.Get(10923);
                        secondDateMessage[FeatureFlags.GetInt(3444)] = newSecondDate;
                        secondDateMessage[FeatureFlags.GetInt(3448)] = StringTable2.Get(10441);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(secondDateMessage));
                    }

                    // The payment's start date is paired with the contract's contract start date.
                    // The create path below likewise feeds the payment start date to
                    // SubcontractDateSetter.
                    string newThirdDate = FormatNullableDateValue(ParseNullableDate(PaymentStartDateReader.Invoke(payment)));
                    string oldThirdDate = FormatNullableDateValue(ContractContractStartDateReader.Invoke(existingContract));
                    if (!StringEquality.Call(newThirdDate ?? "", oldThirdDate ?? "", (StringComparison)FeatureFlags.GetInt(3452)))
                    {
                        SyncReportStartDateSetter.Invoke(report, newThirdDate);
                        changed = FeatureFlags.GetInt(3456) != 0;
                        string[] thirdDateMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3460));
                        thirdDateMessage[FeatureFlags.GetInt(3464)] = StringTable2.Get(15275);
                        thirdDateMessage[FeatureFlags.GetInt(3468)] = oldThirdDate;
                        thirdDateMessage[FeatureFlags.GetInt(3472)] = StringTable2.Get(10923);
                        thirdDateMessage[FeatureFlags.GetInt(3476)] = newThirdDate;
                        thirdDateMessage[FeatureFlags.GetInt(3480)] = StringTable2.Get(10441);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(thirdDateMessage));
                    }

                    // The payment date is paired with the contract date. It is the last of the
                    // four date checks, so its assignment to the flag, when reached, is the final
                    // one before the upload decision.
                    string newFourthDate = FormatNullableDateValue(ParseNullableDate(PaymentDateProxy.Invoke(payment)));
                    string oldFourthDate = FormatNullableDateValue(ContractDateReader.Invoke(existingContract));
                    if (!StringEquality.Call(newFourthDate ?? "", oldFourthDate ?? "", (StringComparison)FeatureFlags.GetInt(3484)))
                    {
                        SyncReportContractDateSetter.Invoke(report, newFourthDate);
                        changed = FeatureFlags.GetInt(3488) != 0;
                        string[] fourthDateMessage = StringArrayFactory.CreateStringArray(FeatureFlags.GetInt(3492));
                        fourthDateMessage[FeatureFlags.GetInt(3496)] = StringTable2.Get(14712);
                        fourthDateMessage[FeatureFlags.GetInt(3500)] = oldFourthDate;
                        fourthDateMessage[FeatureFlags.GetInt(3504)] = StringTable2.Get(10923);
                        fourthDateMessage[FeatureFlags.GetInt(3508)] = newFourthDate;
                        fourthDateMessage[FeatureFlags.GetInt(3512)] = StringTable2.Get(10441);
                        InfoLogger.Invoke(logger, StringConcatenator.Call(fourthDateMessage));
                    }

                    // When the flag is set, the report is uploaded against the matched contract's
                    // id within the same project. The log lines before and after bracket the call,
                    // so if the upload throws, only the first of them is written.
                    if (changed)
                    {
                        InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14805), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(15374)));
                        ProcoreApiClientReader.Invoke(connection).Organisations.UploadPageBatch(projectId, ContractIdReader.Invoke(existingContract), report);
                        InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14159), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(14844)));
                    }
                    else
                    {
                        InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14159), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(14889)));
                    }
                }
                // ExpiryWrapper takes its argument by ref, which needs a variable, so the id is
                // copied into a local first.
                long existingId = ContractIdReader.Invoke(existingContract);
                return ExpiryWrapper.Call(ref existingId);
            }

            // Reached only when no listed document matched. The entry's contract takes precedence
            // over its payment application when both are present.
            Subcontract subcontract;
            if (ContractSyncEntryProcoreContractReader.Invoke(filter.parentContext) != null)
            {
                // The new subcontract gets the contract's number, its status mapped through
                // ResolveFileKind, its title, its description and its retainage percent.
                Contract contract = ContractSyncEntryProcoreContractReader.Invoke(filter.parentContext);
                Subcontract fromContract = new Subcontract();
                SubcontractNumberSetter.Invoke(fromContract, ContractNumberReader.Invoke(contract));
                SubcontractStatusSetter.Invoke(fromContract, ResolveFileKind(ContractStatusReader.Invoke(contract)));
                SubcontractTitleSetter.Invoke(fromContract, ContractTitleReader.Invoke(contract));
                SubcontractDescriptionSetter.Invoke(fromContract, ContractDescriptionReader.Invoke(contract));
                RetainagePercentSetter.Invoke(fromContract, ContractRetainagePercentReader.Invoke(contract));

                // A missing vendor leaves the vendor id as the reset scratch value. Otherwise the
                // id is read from the vendor reference.
                VendorRef vendor = ContractVendorReader.Invoke(contract);
                long? vendorId;
                if (vendor == null)
                {
                    NullableLongResetter.ResetNullableLong(ref emptyId);
                    vendorId = emptyId;
                }
                else
                {
                    vendorId = VendorIdProxy.Call(vendor);
                }
                SubcontractVendorSetter.Invoke(fromContract, vendorId);

                // The contractor is handled the same way as the vendor, and the same scratch
                // variable is reset again before use.
                ContractorRef contractor = ContractContractorReader.Invoke(contract);
                long? contractorId;
                if (contractor == null)
                {
                    NullableLongResetter.ResetNullableLong(ref emptyId);
                    contractorId = emptyId;
                }
                else
                {
                    contractorId = ContractorRefIdReader.Call(contractor);
                }
                SubcontractContractorSetter.Invoke(fromContract, contractorId);

                subcontract = fromContract;
            }
            else if (ContractSyncEntryForgeContractReader.Invoke(filter.parentContext) != null)
            {
                // The payment path maps the number, the mapped status, the name as title and the
                // description. It sets eight booleans from configured values and fills payment
                // terms and accounting method from string table entries.
                PaymentApplication payment = ContractSyncEntryForgeContractReader.Invoke(filter.parentContext);
                Subcontract fromPayment = new Subcontract();
                SubcontractNumberSetter.Invoke(fromPayment, PaymentNumberProxy.Invoke(payment));
                SubcontractStatusSetter.Invoke(fromPayment, ResolveFileKind(PaymentApplicationStatusReader.Invoke(payment)));
                SubcontractTitleSetter.Invoke(fromPayment, PaymentNameReader.Invoke(payment));
                SubcontractDescriptionSetter.Invoke(fromPayment, PaymentApplicationDescriptionReader.Invoke(payment));
                SubcontractIsPrivateSetter.Invoke(fromPayment, FeatureFlags.GetInt(3516) != 0);
                SubcontractIsExecutedSetter.Invoke(fromPayment, FeatureFlags.GetInt(3520) != 0);
                SubcontractShowLineItemsToNonAdminsSetter.Invoke(fromPayment, FeatureFlags.GetInt(3524) != 0);
                SubcontractAllowCommentsSetter.Invoke(fromPayment, FeatureFlags.GetInt(3528) != 0);
                SubcontractAllowMarkupsSetter.Invoke(fromPayment, FeatureFlags.GetInt(3532) != 0);
                SubcontractAllowPaymentsSetter.Invoke(fromPayment, FeatureFlags.GetInt(3536) != 0);
                SubcontractAllowPaymentApplicationsSetter.Invoke(fromPayment, FeatureFlags.GetInt(3540) != 0);
                SubcontractDisplayMaterialsRetainageSetter.Invoke(fromPayment, FeatureFlags.GetInt(3544) != 0);
                // The four dates are passed through as read from the payment, without the
                // ParseNullableDate and FormatNullableDateValue step the update path applies.
                ContractDateSetter.Invoke(fromPayment, PaymentDateProxy.Invoke(payment));
                SubcontractDateSetter.Invoke(fromPayment, PaymentStartDateReader.Invoke(payment));
                SubcontractEstimatedCompletionDateSetter.Invoke(fromPayment, PaymentApplicationPlannedCompletionDateReader.Invoke(payment));
                SubcontractActualCompletionDateSetter.Invoke(fromPayment, PaymentApplicationActualCompletionDateReader.Invoke(payment));
                PaymentTermsSetter.Invoke(fromPayment, StringTable2.Get(15399));
                SubcontractAccountingMethodSetter.Invoke(fromPayment, StringTable2.Get(15406));
                subcontract = fromPayment;
            }
            else
                return null;

            // Only reached with a built subcontract, because the branch with neither source has
            // already returned null, and callers get that null in place of an id.
            InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14958), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(15374)));
            // The created contract's id is wrapped by ExpiryWrapper just like the matched one, so
            // both successful return paths yield the same form of value.
            Contract createdContract = ProcoreApiClientReader.Invoke(connection).Organisations.CreateDocument(projectId, subcontract);
            InfoLogger.Invoke(logger, ThreeStringConcatenator.Call(StringTable2.Get(14159), ContractSyncEntryNameReader.Invoke(filter.parentContext), StringTable2.Get(11383)));
            long createdId = ContractIdReader.Invoke(createdContract);
            return ExpiryWrapper.Call(ref createdId);
        }

    }
}
