namespace App
{
	internal sealed partial class VaultFileSyncIntegration
	{
		/// <summary>
		/// True when the path or id names a folder of the vault.
		/// </summary>
		public bool FileExists(string remotePath, bool recursive = false, bool silent = false)
		{
			try
			{
				return GetFolder(remotePath) != null;
			}
			catch
			{
				return false;
			}
		}
	}
}
