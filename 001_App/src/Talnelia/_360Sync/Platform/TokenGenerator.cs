using System;
using App;
using Talnelia._360Sync.Platform.Extension;

namespace Talnelia._360Sync.Platform
{
	/// <summary>
	/// Signs a data source in for a bridge: its settings are checked, then its connection is opened
	/// and kept on the data source (its Connection).
	/// </summary>
	internal static class TokenGenerator
	{
		/// <summary>
		/// False, with the reason, when the settings do not allow an attempt or the sign-in fails.
		/// </summary>
		internal static bool TryGenerateToken(ViewpointDataSource dataSource, bool skipBrowserLogin, IIntegration integration, out string errorMessage)
		{
			try
			{
				if (!dataSource.ShouldAttemptConnection(integration, new IIntegrationConnection[0], out errorMessage))
					return false;
				dataSource.AddConnectedSettings(dataSource.InitializeIntegrationConnection(skipBrowserLogin));
				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				return false;
			}
		}
	}
}
