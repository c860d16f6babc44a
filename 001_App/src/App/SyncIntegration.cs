/*
 * Defines an attachment handler whose type, requirements, display name and scope names are
 * resolved at run time through helper lookups, and which connects by selecting a document client
 * connection that passes a status check.
 */
using System;
using Talnelia._360Sync.Platform.Extension;
using static Talnelia._360Sync.Platform.Extension.IntegrationExtensions;

namespace App
{
	sealed class SyncIntegration : AttachmentHandlerBase
	{
		#region Properties
		public override Type IntegrationType { get => TypeResolver2.GetTypeFromHandle(OpaqueTypeHandleF.GetTypeHandle()); }

		/// <summary>
		/// The requirements come from an integer flag value that is cast to the enum.
		/// </summary>
		public override Requirements Requirements { get => (Requirements)FeatureFlags.Get(12300); }

		public override string DisplayName { get => RequirementConverter.Describe((Requirements)FeatureFlags.Get(12304)); }

		public override string[] ScopeNames
		{
			get
			{
				// The array length comes from a flag value, so each index below must fall inside
				// it or the assignment throws IndexOutOfRangeException.
				var names = StringArrayFactory.CreateStringArray(FeatureFlags.Get(12308));
				names[FeatureFlags.Get(12312)] = StringTable2.Get(7018);
				names[FeatureFlags.Get(12316)] = StringTable2.Get(7043);
				names[FeatureFlags.Get(12320)] = StringTable2.Get(7068);

				return names;
			}
		}

		#endregion Properties

		#region Functions
		protected override void Connect(IIntegrationConnection[] connections, string arguments)
		{
			// Selects a DocumentClient3 connection matched by the arguments whose status equals a
			// flag value.
			var connection = connections.GetConnection<DocumentClient3>(arguments, client => (int)DocumentClient3AuthTypeReader.GetStatus(client) == FeatureFlags.Get(78112));
			
			SyncIntegrationConnectionSetter.Execute(this, connection);
		}
		#endregion Functions
	}
}
