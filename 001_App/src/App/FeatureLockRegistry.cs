/*
 * Builds its sets of locked types once, in the constructor, from a sequence of endpoint types.
 * Unless the check on the value from FeatureFlags.Get(9436) passes, each type that passes a second
 * check and three assignability tests is converted to an IIntegrationSource. That source's
 * ConnectionType2 goes into the locked data sources, and the type itself into the locked
 * endpoints. The enumerator is disposed in a finally block, so an exception partway through the
 * walk still releases it.
 */
using System;
using System.Collections.Generic;
using Talnelia._360Sync.Platform.Extension;
using Talnelia._360Sync.WindowsSync;

namespace App
{
    internal sealed class FeatureLockRegistry
    {
        /// <summary>
        /// Each set is created at construction and never replaced, and readonly keeps the
        /// references the properties below return fixed.
        /// </summary>
        private readonly HashSet<Type> _lockedDataSources = new HashSet<Type>();

        private readonly HashSet<IntegrationExtensions.Requirements> _lockedRequirements = new HashSet<IntegrationExtensions.Requirements>();

        private readonly HashSet<Type> _lockedConfigurationControls = new HashSet<Type>();

        private readonly HashSet<Type> _lockedEndPoints = new HashSet<Type>();

        /// <summary>
        /// Each property hands out the live set, so anything a caller adds or removes changes this
        /// registry's state.
        /// </summary>
        internal HashSet<Type> LockedDataSources { get { return _lockedDataSources; } }
        internal HashSet<IntegrationExtensions.Requirements> LockedRequirements { get { return _lockedRequirements; } }
        internal HashSet<Type> LockedConfigurationControls { get { return _lockedConfigurationControls; } }
        internal HashSet<Type> LockedEndPoints { get { return _lockedEndPoints; } }

        internal FeatureLockRegistry()
        {
            // When this check passes, the loop is skipped and every set stays empty.
            if (!SingletonHolder119.Invoke(StaticHolder047.Invoke(), (FeatureSetManager.Feature)FeatureFlags.Get(9436)))
            {
                IEnumerator<Type> endpointTypes = EnumeratorFactory.Invoke(GreenToken.Invoke());
                try
                {
                    while (EnumeratorMoveNext2.Invoke(endpointTypes))
                    {
                        Type endpointType = TypeEnumeratorCurrentReader.Invoke(endpointTypes);
                        // This check runs again for every type, and its arguments do not depend on
                        // the type.
                        if (SingletonHolder119.Invoke(StaticHolder047.Invoke(), (FeatureSetManager.Feature)FeatureFlags.Get(9440)))
                        {
                            // All three assignability tests must pass; a type that fails any one
                            // of them adds nothing.
                            if (TypeAssignability.Invoke(endpointType, TypeResolver2.Invoke(ConfigTypeHandle2.GetTypeHandle())))
                            {
                                if (TypeAssignability.Invoke(endpointType, TypeResolver2.Invoke(ReportTypeHandle.GetTypeHandle())))
                                {
                                    if (TypeAssignability.Invoke(endpointType, TypeResolver2.Invoke(DialogOwnerTypeHandle.GetTypeHandle())))
                                    {
                                        IIntegrationSource source = CacheEntryCastHelper.Cast(TypeConverter.Invoke(endpointType));
                                        SetAdder.Invoke(LockedDataSourcesReader.Invoke(this), source.ConnectionType2);
                                        SetContains.Invoke(FeatureLockRegistryLockedRequirementsReader.Invoke(this), IIntegrationSourceRequirementsReader.Invoke(source));
                                        SetAdder.Invoke(LockedEndPointsGetter.Invoke(this), endpointType);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (endpointTypes != null)
                        EnumeratorDisposer.Invoke(endpointTypes);
                }
            }
        }
    }
}
