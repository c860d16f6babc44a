/*
 * Builds a folder tree for a cloud file system out of submittals, their specification sections and
 * their attachments. ResolveKey gives each submittal a key, which is the section id or else the
 * submittal id, and CreateGroup packs one IGrouping into a triple of key, submittal list and the
 * section of its first submittal. NodeLookupContext.FindMatches turns each triple into a folder
 * node. A group with a section gets a folder holding one report per submittal, and a group without
 * one becomes a single report. The small scope classes carry values in public fields so that their
 * instance methods can be passed as LINQ selectors and predicates, so those fields must be set
 * before the delegate runs. Every report builder reads the owner's client, documents and config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Data;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Management;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Data.SqlClient;

namespace App
{
    internal sealed partial class ArtifactResolver : ICloudFileSystem
    {
        internal sealed partial class SelectorCache
        {
            /// <summary>
            /// Copies the link's URL into the attachment, and its name into both Filename and Name,
            /// so the two always start out equal.
            /// </summary>
            internal Attachment2 BuildSummary(ResourceLink2 link)
            {
                Attachment2 attachment = new Attachment2();
                Attachment2UrlSetter.Invoke(attachment, ResourceLinkReader.Invoke(link));
                Attachment2FilenameSetter.Invoke(attachment, ResourceLink2NameReader.Invoke(link));
                Attachment2NameSetter.Invoke(attachment, ResourceLink2NameReader.Invoke(link));
                return attachment;
            }

            /// <summary>
            /// Submittals that share a section get that section's id as their key; a submittal with
            /// no section keys on its own id, e.g. submittal 7 with section 12 gives 12, and
            /// submittal 9 with no section gives 9.
            /// </summary>
            internal long ResolveKey(Submittal submittal)
            {
                SpecificationSection section = SubmittalSpecificationSectionReader.Invoke(submittal);
                long result;
                if (section == null)
                {
                    result = SubmittalIdAccessor.Invoke(submittal);
                }
                else
                {
                    result = SpecificationSectionIdReader.Call(section);
                }
                return result;
            }

            /// <summary>
            /// The section comes from the first member only; a group produced by GroupBy always has
            /// at least one member, so First does not throw there.
            /// </summary>
            internal SubmittalTriple<long, List<Submittal>, SpecificationSection> CreateGroup(IGrouping<long, Submittal> group)
            {
                return new SubmittalTriple<long, List<Submittal>, SpecificationSection>(GroupKeyReader.Invoke(group), group.ToList<Submittal>(), SubmittalSpecificationSectionReader.Invoke(group.First<Submittal>()));
            }

            /// <summary>
            /// Returns the response object held on the approver.
            /// </summary>
            internal SubmittalResponse ToDetail(Approver2 approver)
            {
                return Approver2ResponseReader.Invoke(approver);
            }

            /// <summary>
            /// Prefers the update time when it has a value; an option that was never updated falls
            /// back to its creation time.
            /// </summary>
            internal DateTime ReadDate(AttributeOption option)
            {
                DateTime? dateTime = AttributeOptionUpdatedAtReader.Invoke(option);
                DateTime result;
                if (NullablePresenceChecker.Call(ref dateTime))
                {
                    result = DateValue.Call(ref dateTime);
                }
                else
                {
                    result = AttributeOptionCreatedAtReader.Invoke(option);
                }
                return result;
            }

            /// <summary>
            /// Applies the same updated-or-created fallback as ReadDate.
            /// </summary>
            internal DateTime ReadDateValue(AttributeOption option)
            {
                DateTime? dateTime = AttributeOptionUpdatedAtReader.Invoke(option);
                DateTime result;
                if (NullablePresenceChecker.Call(ref dateTime))
                {
                    result = DateValue.Call(ref dateTime);
                }
                else
                {
                    result = AttributeOptionCreatedAtReader.Invoke(option);
                }
                return result;
            }

            /// <summary>
            /// Returns the attachment id as the record id.
            /// </summary>
            internal long GetRecordId(Attachment2 attachment)
            {
                return AttachmentIdReader.Invoke(attachment);
            }

            /// <summary>
            /// Returns the same attachment id as GetRecordId.
            /// </summary>
            internal long GetRecordNumber(Attachment2 attachment)
            {
                return AttachmentIdReader.Invoke(attachment);
            }

            /// <summary>
            /// Applies the same updated-or-created fallback as ReadDate.
            /// </summary>
            internal DateTime ReadTimestamp(AttributeOption option)
            {
                DateTime? dateTime = AttributeOptionUpdatedAtReader.Invoke(option);
                DateTime result;
                if (NullablePresenceChecker.Call(ref dateTime))
                {
                    result = DateValue.Call(ref dateTime);
                }
                else
                {
                    result = AttributeOptionCreatedAtReader.Invoke(option);
                }
                return result;
            }
        }

        /// <summary>
        /// Holds the owning resolver and the key of the parent node, so its methods can be used as
        /// delegates; Owner must be set before any call.
        /// </summary>
        private sealed class NodeLookupContext
        {
            /// <summary>
            /// Only date parts are compared, so the time of day on either side has no effect; a
            /// missing config date is replaced by whatever DateOrDefaultReader returns.
            /// </summary>
            internal bool IsInRange(Submittal submittal)
            {
                DateTime time = SubmittalUpdatedAtReader.Invoke(submittal);
                DateTime updatedDate = DatePartReader.Call(ref time);
                DateTime? configDate = ConfigDateReader.Invoke(this.Owner.config);
                time = DateOrDefaultReader.Call(ref configDate);
                return DateOnOrAfterCheck.Call(updatedDate, DatePartReader.Call(ref time));
            }

            /// <summary>
            /// Builds one submittal report placed under GroupKey, with the PDF, merge, JSON and
            /// separator options taken from the owner's config.
            /// </summary>
            internal FolderItem BuildFilter(Submittal submittal)
            {
                return this.Owner.client.Invoices.BuildSubmittalReport(submittal, this.GroupKey, this.Owner.documents, ProcoreConfigProjectOrCompanyIdReader.Invoke(this.Owner.config), ProcoreConfigSkipPdfGenerationReader.Invoke(this.Owner.config), ProcoreConfigMergeAttachmentsReader.Invoke(this.Owner.config), ProcoreConfigExportAsJsonReader.Invoke(this.Owner.config), ProcoreConfigFileNameSeparatorReader.Invoke(this.Owner.config), StringTable2.Get(73501));
            }

            /// <summary>
            /// Chooses a section folder or a single report, depending on whether the group carries
            /// a specification section.
            /// </summary>
            internal FolderItem FindMatches(SubmittalTriple<long, List<Submittal>, SpecificationSection> group)
            {
                // The scope captures this context, the group and later the name, so that BuildItem
                // can run as a Select delegate.
                ArtifactResolver.SelectionScope scope = new ArtifactResolver.SelectionScope();
                scope.Scope = this;
                scope.Group = group;
                if (GroupSectionReader.Invoke(scope.Group) != null)
                {
                    // The folder name joins the section number and description with a fixed
                    // separator string between them.
                    scope.Name = ThreeStringConcatenator.Call(SpecificationSectionNumberReader.Invoke(GroupSectionReader.Invoke(scope.Group)), StringTable2.Get(23353), SpecificationSectionDescriptionReader.Invoke(GroupSectionReader.Invoke(scope.Group)));
                    FolderItem folder = new FolderItem();
                    FolderItemIdSetter.Invoke(folder, SpecificationSectionIdReader.Invoke(GroupSectionReader.Invoke(scope.Group)));
                    NameSetter.Invoke(folder, scope.Name);
                    FolderItemNameWithPathSetter.Invoke(folder, SingletonHolder0849.Call(StringTable2.Get(99145), scope.Name));
                    // The section folder is parented to GroupKey, so it sits one level below the
                    // node this context was built for.
                    ParentIdSetter.Invoke(folder, new long?(GroupKey));
                    IEnumerable<Submittal> submittals = SubmittalTripleSubmittalsReader.Invoke(scope.Group);
                    // Select is lazy: BuildItem runs only when ToArray enumerates below, and by
                    // then scope.Name has already been assigned, which the item paths depend on.
                    IEnumerable<FolderItem> children = submittals.Select(new Func<Submittal, FolderItem>(scope.BuildItem));
                    Func<FolderItem, bool> filter;
                    // The predicate delegate is created on first use and cached in a static field,
                    // so later calls reuse it.
                    if ((filter = ArtifactResolver.SelectorCache.IsCurrentVersion) == null)
                    {
                        filter = (ArtifactResolver.SelectorCache.IsCurrentVersion = new Func<FolderItem, bool>(ArtifactResolver.SelectorCache.Instance.CheckCurrentVersion));
                    }
                    ChildrenSetter.Invoke(folder, children.Where(filter).ToArray<FolderItem>());
                    // A section folder holds only child folders, so its file list is set to an
                    // empty array.
                    FolderItemFilesSetter.Invoke(folder, Array.Empty<ProjectFile>());
                    return folder;
                }
                // With no section, only the group's first submittal is turned into a report,
                // placed directly under GroupKey.
                return this.Owner.client.Invoices.BuildSubmittalReport(SubmittalTripleSubmittalsReader.Invoke(scope.Group).First<Submittal>(), this.GroupKey, this.Owner.documents, ProcoreConfigProjectOrCompanyIdReader.Invoke(this.Owner.config), ProcoreConfigSkipPdfGenerationReader.Invoke(this.Owner.config), ProcoreConfigMergeAttachmentsReader.Invoke(this.Owner.config), ProcoreConfigExportAsJsonReader.Invoke(this.Owner.config), ProcoreConfigFileNameSeparatorReader.Invoke(this.Owner.config), StringTable2.Get(73501));
            }

            /// <summary>
            /// The last argument to BuildRecord comes from a feature flag rather than from the
            /// config.
            /// </summary>
            internal ProjectFile FindFirst(Submittal submittal)
            {
                return this.Owner.client.Invoices.BuildRecord(ProcoreConfigProjectOrCompanyIdReader.Invoke(this.Owner.config), submittal, StringTable2.Get(73501), ProcoreConfigMergeAttachmentsReader.Invoke(this.Owner.config), ProcoreConfigFileNameSeparatorReader.Invoke(this.Owner.config), FeatureFlags.Get(78944) != 0);
            }

            public ArtifactResolver Owner;

            public long GroupKey;
        }

        /// <summary>
        /// Carries the group and folder name from FindMatches so each submittal can be built as a
        /// child of the section folder.
        /// </summary>
        private sealed class SelectionScope
        {
            internal FolderItem BuildItem(Submittal submittal)
            {
                // Each report is parented to the section's id and gets a path built from the
                // folder name; this requires a non-null section, which FindMatches checks before
                // using this method.
                return Scope.Owner.client.Invoices.BuildSubmittalReport(submittal, SpecificationSectionIdReader.Invoke(GroupSectionReader.Invoke(this.Group)), Scope.Owner.documents, ProcoreConfigProjectOrCompanyIdReader.Invoke(Scope.Owner.config), ProcoreConfigSkipPdfGenerationReader.Invoke(Scope.Owner.config), ProcoreConfigMergeAttachmentsReader.Invoke(Scope.Owner.config), ProcoreConfigExportAsJsonReader.Invoke(Scope.Owner.config), ProcoreConfigFileNameSeparatorReader.Invoke(Scope.Owner.config), SingletonHolder0849.Call(StringTable2.Get(99145), this.Name));
            }

            public SubmittalTriple<long, List<Submittal>, SpecificationSection> Group;

            public string Name;

            public ArtifactResolver.NodeLookupContext Scope;
        }

        /// <summary>
        /// Matches a folder item by running its name through the owner's path resolver and checking
        /// the result against Text.
        /// </summary>
        private sealed class FolderLookupContext
        {
            internal bool MatchesText(FolderItem item)
            {
                return FlagChecker.Call(FunctionApplier.Invoke(this.Owner.pathResolver, FolderItemNameReader.Invoke(item)), this.Text);
            }

            public ArtifactResolver Owner;

            public string Text;
        }

        private sealed class PathMatchContext
        {
            /// <summary>
            /// An empty resolved path returns a flag value. Otherwise the position of a separator
            /// string decides whether the whole path or only the text after the separator is
            /// compared with Needle.
            /// </summary>
            internal bool MatchesPrefix(FolderItem item)
            {
                string path = FunctionApplier.Invoke(this.Parent.Owner.pathResolver, FolderItemNameReader.Invoke(item));
                bool result;
                if (StringNullOrEmptyChecker.Call(path))
                {
                    result = (FeatureFlags.Get(78948) != 0);
                }
                else
                {
                    // The string comparison mode for the separator search is read from a feature
                    // flag and cast to StringComparison.
                    int separatorIndex = TextIndexFinder.Invoke(path, StringTable2.Get(12706), (StringComparison)FeatureFlags.Get(78952));
                    // The whole path is tried first; only when that test fails does the code fall
                    // back to the text after the separator.
                    if (separatorIndex > FeatureFlags.Get(78956) || !FlagChecker.Call(InstanceHolder10610.Invoke(path), this.Needle))
                    {
                        if (separatorIndex > FeatureFlags.Get(78960))
                        {
                            // The offset added to separatorIndex skips past the separator before the
                            // remainder is compared with the needle.
                            result = FlagChecker.Call(InstanceHolder10610.Invoke(ConfigReader.Invoke(path, separatorIndex + FeatureFlags.Get(78964))), this.Needle);
                        }
                        else
                        {
                            result = (FeatureFlags.Get(78968) != 0);
                        }
                    }
                    else
                    {
                        result = (FeatureFlags.Get(78972) != 0);
                    }
                }
                return result;
            }

            public string Needle;

            public ArtifactResolver.FolderLookupContext Parent;
        }

        private sealed class IdMatchScope
        {
            /// <summary>
            /// True when the submittal's id equals TargetId.
            /// </summary>
            internal bool MatchesId(Submittal submittal)
            {
                return SubmittalIdAccessor.Invoke(submittal) == this.TargetId;
            }

            internal bool MatchesRecordId(Attachment2 attachment)
            {
                // True when the attachment's id equals TargetId.
                return AttachmentIdReader.Invoke(attachment) == this.TargetId;
            }

            public long TargetId;
        }

        private sealed class CriteriaScope
        {
            /// <summary>
            /// The checks run in a fixed order: URL-encoded number against Category, formatted
            /// number against Status, type name against Code, then the section. A failure at any of
            /// the first three stages returns the flag value at the end.
            /// </summary>
            internal bool MatchesCriteria(Submittal submittal)
            {
                if (FlagChecker.Call(HttpHelpers.UrlEncode(SubmittalNumberReader.Invoke(submittal), FeatureFlags.Get(78976) != 0), this.Category))
                {
                    if (FlagChecker.Call(SubmittalFormattedNumberReader.Invoke(submittal), this.Status))
                    {
                        SubmittalType2 type = SubmittalTypeReader.Invoke(submittal);
                        // A submittal with no type passes a null type name to the Code check.
                        string typeName = type == null ? null : SubmittalType2NameReader.Call(type);
                        if (FlagChecker.Call(typeName, this.Code))
                        {
                            SpecificationSection section = SubmittalSpecificationSectionReader.Invoke(submittal);
                            if (section == null)
                            {
                                // With no section, the result depends only on whether OptionalId
                                // has a value, compared against a flag value.
                                return (NullableChecker.Call(ref this.OptionalId) ? 1 : 0) == FeatureFlags.Get(78980);
                            }
                            long sectionId = SpecificationSectionIdReader.Call(section);
                            long? optionalId = this.OptionalId;
                            // With a section, its id must equal OptionalId, and OptionalId must
                            // also have a value.
                            return sectionId == NullableValue.Call(ref optionalId) && NullableChecker.Call(ref optionalId);
                        }
                    }
                }
                return FeatureFlags.Get(78984) != 0;
            }

            public string Category;

            public string Status;

            public string Code;

            public long? OptionalId;
        }

        private sealed partial class KeyHolder
        {
            /// <summary>
            /// The key value held by this holder.
            /// </summary>
            public long Value;
        }
    }
}
