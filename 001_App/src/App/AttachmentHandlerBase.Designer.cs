namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        private sealed partial class CatalogFilter
        {
            internal bool Matches(SubmittalItem item)
            {
                return
                    IssueQueryBuilder.Invoke(Owner)
                        .MatchesFilter(item, FeatureFlags.Get(78436) != 0);
            }

            internal string ResolveValue()
            {
                DocumentClient3 client =
                    IssueQueryBuilder.Invoke(Owner);
                string key = this.Key
                           ?? ForgeProjectContainerIdReader.Call(
                               AttachmentHandlerProjectReader.Invoke(Owner));
                return client.GetValue(key, this.Expected)?.ToString();
            }
        }

        private sealed class PairComparer
        {
            public FileMetadata4 Target;

            public PairComparer()
            {
            }

            internal bool IsSameAs(FileMetadata4 other)
            {
                return
                    FlagChecker.Invoke(
                        FileMetadata4IdReader.Call(other),
                        FileMetadata4IdReader.Call(this.Target));
            }

            internal bool IsEquivalentTo(FileMetadata4 other)
            {
                return
                    FlagChecker.Invoke(
                        FileMetadata4IdReader.Call(other),
                        FileMetadata4IdReader.Call(this.Target));
            }
        }

        private sealed class PathFilter
        {
            public string Prefix;

            public string Suffix;

            public PathFilter()
            {
            }

            internal bool MatchesText(IssuedBadge badge)
            {
                string badgeName =
                    BadgeNameReader.Call(badge);
                string text =
                    badgeName == null
                        ? null
                        : InstanceHolder10610.Invoke(badgeName);
                if (text == null)
                {
                    text = string.Empty;
                }

                if (FlagChecker.Invoke(
                    StringReplacer.Invoke(
                        text,
                        StringTable2.Get(41748),
                        StringTable2.Get(23353)), this.Prefix))
                {
                    string suffixText =
                        badge == null
                            ? null
                            : IssuedBadgeCollectionReader.Invoke(badge) is BadgeCollection badges
                                ? BadgeCollectionIdReader.Invoke(badges).ToString()
                                : null;
                    return FlagChecker.Invoke(
                        suffixText,
                        this.Suffix);
                }

                return FeatureFlags.Get(78440) != 0;
            }
        }

        private sealed class MatchContext
        {
            public string Pattern;

            public MatchContext()
            {
            }

            internal bool MatchesName(Document2 document)
            {
                string name =
                    DocumentNameReader.Call(document);
                if (name == null)
                {
                    return FeatureFlags.Get(78444) != 0;
                }
                else
                {
                    string normalizedName = InstanceHolder10610.Invoke(name);
                    string pattern = this.Pattern == null
                                   ? null
                                   : InstanceHolder10610.Invoke(this.Pattern);
                    return StringComparisonEquality.Call(
                        normalizedName,
                        pattern,
                        (global::System.StringComparison)FeatureFlags.Get(78448));
                }
            }
        }

        private sealed class EntryProcessingState
        {
            public Issue5 ExpectedType;

            public EntryProcessingState()
            {
            }

            internal bool IsExactType(Issue5 change)
            {
                return
                    FlagChecker.Invoke(
                        Issue5IdReader.Call(change),
                        Issue5IdReader.Call(this.ExpectedType));
            }
        }

        private sealed class EntryDraft
        {
            public Submittal2 ExpectedMember;

            public EntryDraft()
            {
            }

            internal bool IsSameMember(Submittal2 file)
            {
                return
                    FlagChecker.Invoke(
                        Submittal2IdReader.Call(file),
                        Submittal2IdReader.Call(this
                            .ExpectedMember));
            }

            internal bool IsMemberOfExpected(Submittal2 member)
            {
                return
                    FlagChecker.Invoke(
                        Submittal2IdReader.Call(member),
                        Submittal2IdReader.Call(this
                            .ExpectedMember));
            }
        }

        private sealed class LoadState
        {
            public Submittal2 Value2;

            public global::System.Func<Submittal2, bool> matchPredicate;

            public LoadState()
            {
            }

            internal bool MatchesValue(Submittal2 file)
            {
                return
                    FlagChecker.Invoke(
                        Submittal2IdReader.Call(file),
                        Submittal2IdReader.Call(this.Value2));
            }
        }

        private sealed class AttributeMatcher
        {
            public string AttributeName;

            public string AttributeValue;

            public AttributeMatcher()
            {
            }

            internal bool MatchesAttribute(StateTransition2 transition)
            {
                if (FlagChecker.Invoke(
                    StateNameReader.Invoke(
                        StateTransition2StateFromReader.Call(transition)),
                    this.AttributeName))
                {
                    if (this.AttributeValue != null)
                    {
                        return
                            FlagChecker.Invoke(
                                StateNameReader.Invoke(
                                    StateTransition2StateToReader.Call(transition)),
                                this.AttributeValue);
                    }

                    return FeatureFlags.Get(78452) != 0;
                }

                return FeatureFlags.Get(78456) != 0;
            }

            internal bool HasAttributeName(StateTransition2 transition)
            {
                return
                    FlagChecker.Invoke(
                        StateNameReader.Invoke(
                            StateTransition2StateFromReader.Call(transition)),
                        this.AttributeName);
            }
        }

        private sealed class KeyFilterContext
        {
            public string NamespaceName;

            public KeyFilterContext()
            {
            }

            internal bool IsInNamespace(Issue5 change)
            {
                return
                    FlagChecker.Invoke(
                        DocumentClient3.NormalizeName(
                            Issue5TitleReader.Call(change)),
                        this.NamespaceName);
            }

            internal bool IsInNamespaceExact(Issue5 change)
            {
                return
                    FlagChecker.Invoke(
                        DocumentClient3.NormalizeName(
                            Issue5TitleReader.Call(change)),
                        this.NamespaceName);
            }
        }

        private sealed class ContentMatchContext
        {
            public string TypeName;

            public AttachmentHandlerBase.KeyFilterContext Owner;

            public ContentMatchContext()
            {
            }

            internal bool MatchesTypeName(Issue5 change)
            {
                if (FlagChecker.Invoke(
                    DocumentClient3.NormalizeName(
                        Issue5TitleReader.Call(change)),
                    this.Owner.NamespaceName))
                {
                    return
                        FlagChecker.Invoke(
                            Issue5CustomIdentifierReader.Invoke(change),
                            this.TypeName);
                }
                else
                {
                    return FeatureFlags.Get(78460) != 0;
                }
            }
        }

        private sealed class FullNameMatcher
        {
            public string FullName;

            public FullNameMatcher()
            {
            }

            internal bool MatchesFullName(Issue5 change)
            {
                return
                    FlagChecker.Invoke(
                        Issue5IdReader.Call(change),
                        this.FullName);
            }
        }

        private sealed class SignatureMatcher
        {
            public string Signature;

            public SignatureMatcher()
            {
            }

            internal bool MatchesSignature(Submittal2 file)
            {
                return
                    FlagChecker.Invoke(
                        DocumentClient3.NormalizeName(
                            SubmittalTitleSource.Call(file)),
                        this.Signature);
            }
        }

        private sealed class ScopedMemberMatcher
        {
            public string Candidate1;

            public string Candidate2;

            public string Candidate3;

            public AttachmentHandlerBase.SignatureMatcher SignatureScope;

            public ScopedMemberMatcher()
            {
            }

            internal bool MatchesScopedMember(Submittal2 file)
            {
                if (!StringNullOrEmptyChecker.Invoke(this.Candidate1))
                {
                    if (!FlagChecker.Invoke(
                        Submittal2TypeIdReader.Call(file),
                        this.Candidate1))
                    {
                        if (!FlagChecker.Invoke(
                            Submittal2TypeIdReader.Call(file),
                            this.Candidate2))
                        {
                            return FlagChecker.Invoke(
                                Submittal2TypeIdReader.Call(file),
                                this.Candidate3);
                        }
                    }

                    return FeatureFlags.Get(78464) != 0;
                }

                return FeatureFlags.Get(78468) != 0;
            }

            internal bool MatchesScopedMemberStrict(Submittal2 file)
            {
                if (FlagChecker.Invoke(
                    DocumentClient3.NormalizeName(
                        SubmittalTitleSource.Call(file)),
                    this.SignatureScope.Signature))
                {
                    if (!StringNullOrEmptyChecker.Invoke(this.Candidate1))
                    {
                        if (!FlagChecker.Invoke(
                            Submittal2TypeIdReader.Call(file),
                            this.Candidate1))
                        {
                            if (!FlagChecker.Invoke(
                                Submittal2TypeIdReader.Call(file),
                                this.Candidate2))
                            {
                                return FlagChecker.Invoke(
                                    Submittal2TypeIdReader.Call(file),
                                    this.Candidate3);
                            }
                        }

                        return FeatureFlags.Get(78472) != 0;
                    }
                }

                return FeatureFlags.Get(78476) != 0;
            }
        }

        private sealed class MemberNameMatcher
        {
            public string ExpectedName;

            public MemberNameMatcher()
            {
            }

            internal bool MatchesMemberName(Submittal2 file)
            {
                return
                    FlagChecker.Invoke(
                        Submittal2IdReader.Call(file),
                        this.ExpectedName);
            }
        }

        private sealed class QualifiedMemberMatcher
        {
            public string Candidate1;

            public string Candidate2;

            public string Candidate3;

            public AttachmentHandlerBase.SignatureMatcher SignatureScope;

            public QualifiedMemberMatcher()
            {
            }

            internal bool MatchesQualified(Submittal2 file)
            {
                if (FlagChecker.Invoke(
                    DocumentClient3.NormalizeName(
                        SubmittalTitleSource.Call(file)),
                    this.SignatureScope.Signature))
                {
                    if (!StringNullOrEmptyChecker.Invoke(this.Candidate1))
                    {
                        if (!FlagChecker.Invoke(
                            Submittal2TypeIdReader.Call(file),
                            this.Candidate1))
                        {
                            if (!FlagChecker.Invoke(
                                Submittal2TypeIdReader.Call(file),
                                this.Candidate2))
                            {
                                if (!SuffixMatcher.Invoke(
                                    Submittal2TypeIdReader.Call(
                                        file),
                                    SingletonHolder0849.Invoke(
                                        StringTable2.Get(10358),
                                        this.Candidate1)))
                                {
                                    if (!SuffixMatcher.Invoke(
                                        Submittal2TypeIdReader.Call(
                                            file),
                                        SingletonHolder0849.Invoke(
                                            StringTable2.Get(10358),
                                            this.Candidate2)))
                                    {
                                        if (!StringNullOrEmptyChecker.Invoke(this.Candidate3))
                                        {
                                            return
                                                SuffixMatcher.Invoke(
                                                    Submittal2TypeIdReader.Call(
                                                        file),
                                                    SingletonHolder0849.Invoke(
                                                        StringTable2.Get(10358),
                                                        this.Candidate3));
                                        }

                                        return FeatureFlags.Get(78480) != 0;
                                    }
                                }
                            }
                        }

                        return FeatureFlags.Get(78484) != 0;
                    }
                }

                return FeatureFlags.Get(78488) != 0;
            }
        }

        private sealed class PathFilterContext
        {
            public string ReturnTypeName;

            public PathFilterContext()
            {
            }

            internal bool MatchesReturnType(EntryState entry)
            {
                return
                    FlagChecker.Invoke(
                        EntryStateIdentifierReader.Call(entry),
                        this.ReturnTypeName);
            }
        }

        private sealed partial class OwnerMatchScope
        {
            public Submittal2 ParameterMember;

            public string ParameterTypeName;

            public AttachmentHandlerBase Owner;

            public OwnerMatchScope()
            {
            }

            internal bool IsSameParameterMember(Submittal2 file)
            {
                return
                    FlagChecker.Invoke(
                        Submittal2IdReader.Call(file),
                        Submittal2IdReader.Call(this.ParameterMember));
            }

            internal bool HasParameterType(UserIdentity identity)
            {
                return
                    StringEquality.Invoke(
                        UserTypeReader.Call(identity),
                        this.ParameterTypeName,
                        (global::System.StringComparison)FeatureFlags.Get(78492));
            }
        }
    }
}
