/*
 * Keeps Vault connections inside a MarshalByRefObject so that callers in another application
 * domain can drive a Vault API implementation loaded at run time from the Vault install folder.
 * EnsureVaultApi loads that implementation from a version-specific assembly and hooks assembly
 * resolution so its dependencies come from the same install. Connections are created or registered
 * under a string key in one dictionary, and most other methods look the key up, forward the stored
 * connection object to the API, and throw InvalidOperationException when the key is absent. Only
 * TestVaultConnection and GetVaultConnection call EnsureVaultApi, so one of them has to run first;
 * until then _vaultApi is null for every other method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.Vault.Abstractions;
using i18n;

namespace Talnelia._360Sync.Platform.DataSources
{
    [Serializable]
    public partial class VaultDomainRunner : MarshalByRefObject
    {
        /// <summary>
        /// Created once by EnsureVaultApi and then shared by every connection in the dictionary,
        /// whatever version later settings name.
        /// </summary>
        private IVaultApi _vaultApi;
        /// <summary>
        /// Keyed by a settings' DomainRunnerKey or a caller-supplied id; values are opaque
        /// connection objects that are handed back to the API unchanged.
        /// </summary>
        private readonly Dictionary<string, object> _vaultConnections = new Dictionary<string, object>();

        public VaultDomainRunner()
        {
        }

        /// <summary>
        /// A null lease means the remoting infrastructure never expires this object, so a proxy
        /// held in another domain stays usable for as long as this domain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private void EnsureVaultApi(VaultConnectionSettings.VaultVersion version)
        {
            // After the first load this returns at once even if a different version is requested,
            // so the first version seen stays in use for the runner's lifetime.
            if (_vaultApi != null)
                return;

            string vaultVersion = GetVaultLibraryVersion(version);
            string fullPath = GetVaultInstallPath(
                i18n.Resources.GetString("StrVaulInstallDesignFolders") + vaultVersion + i18n.Resources.GetString("StrDllExtension"), version);
            // Registered before LoadFile so that dependencies of the loaded assembly, which
            // LoadFile does not find by itself, are looked up in the same version's install path.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Uses only the simple name from the requested display name, e.g. "Foo.Bar" from
                // "Foo.Bar, Version=..., Culture=neutral", followed by the extension string.
                string fileName = new AssemblyName(args.Name).Name + i18n.Resources.GetString("StrDllExtension");
                try
                {
                    return Assembly.LoadFile(GetVaultInstallPath(fileName, version));
                }
                catch (FileNotFoundException)
                {
                    // Returning null lets other handlers or the normal load failure deal with
                    // assemblies that are not in the install folder.
                    return null;
                }
            };
            // The type name is a resource prefix followed by the enum value's name; if no such
            // type exists, GetType yields null and Activator.CreateInstance throws
            // ArgumentNullException.
            Type type = Assembly.LoadFile(fullPath).GetType(i18n.Resources.GetString("StrVaultClass") + version);
            _vaultApi = (IVaultApi)Activator.CreateInstance(type);
        }

        public void SetVaultConnection(object connection, VaultConnectionSettings settings)
        {
            var key = settings.DomainRunnerKey;
            // A null connection creates one only when the key is new, so an existing connection is
            // kept; a non-null connection always replaces whatever the key held.
            if (connection == null)
            {
                // Create a new connection if one doesn't exist
                if (!_vaultConnections.ContainsKey(key))
                {
                    _vaultConnections[key] = _vaultApi.GetVaultConnection(
                        settings.Server, settings.VaultName, settings.UseWindowsAuthentication, settings.UserName, settings.Password);
                }
            }
            else
            {
                // Use the provided connection
                _vaultConnections[key] = connection;
            }
        }

        public void SetVaultConnection(object connection, string connectionId)
        {
            // Unlike the settings overload, a null connection is ignored here and nothing is
            // created.
            if (connection != null)
            {
                _vaultConnections[connectionId] = connection;
            }
        }

        public bool TestVaultConnection(VaultConnectionSettings settings)
        {
            EnsureVaultApi(settings.Version);
            // The tested connection is not stored, so a later GetVaultConnection still opens its
            // own.
            return _vaultApi.TestVaultConnection(
                settings.Server, settings.VaultName, settings.UseWindowsAuthentication, settings.UserName, settings.Password);
        }

        public VaultConnectionHandle GetVaultConnection(VaultConnectionSettings settings)
        {
            EnsureVaultApi(settings.Version);
            var key = settings.DomainRunnerKey;
            // An existing connection for the key is reused as is, without checking that it still
            // works.
            if (!_vaultConnections.ContainsKey(key))
            {
                _vaultConnections[key] = _vaultApi.GetVaultConnection(
                    settings.Server, settings.VaultName, settings.UseWindowsAuthentication, settings.UserName, settings.Password);
            }

            // The handle only describes the connection; the caller later passes its ConnectionId
            // to the id-based methods, and the password is not copied into it.
            var vaultConnection = new VaultConnectionHandle();
            vaultConnection.ConnectionId = key;
            vaultConnection.Version = settings.Version.ToString();
            vaultConnection.Server = settings.Server;
            vaultConnection.Vault = settings.VaultName;
            vaultConnection.AuthType = settings.UseWindowsAuthentication;
            vaultConnection.Username = settings.UserName;
            vaultConnection.MachineName = Environment.MachineName;
            // The key was added above when missing, so this is true whenever the method returns
            // normally.
            vaultConnection.IsConnected = _vaultConnections.ContainsKey(key);

            return vaultConnection;
        }

        public void RemoveConnection(string connectionId)
        {
            // Remove returns false for an unknown id and the result is not checked, so unknown ids
            // pass silently.
            var removed = _vaultConnections.Remove(connectionId);
        }

        public List<VaultFolderDto> GetSubFolders(string connectionId, string parentFolderId)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                return _vaultApi.GetSubFolders(connection, parentFolderId);
            }
            // The message is the id placed between two resource strings; the same pattern closes
            // each lookup method below.
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        public List<VaultLifecycleState> GetLifecycleStates(object connectionHandle, VaultConnectionSettings settings)
        {
            // Looked up by the settings' DomainRunnerKey, the same key GetVaultConnection stores
            // under.
            if (_vaultConnections.TryGetValue(settings.DomainRunnerKey, out var connection))
            {
                return _vaultApi.GetLifecycleStates(connection);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{settings.DomainRunnerKey}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal List<VaultLifecycleState> GetLifecycleStatesById(string connectionId)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                return _vaultApi.GetLifecycleStates(connection);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultFolderDto GetFolder(string connectionId, string path)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // Forwards to the same API call as GetFolderByPath below.
                return _vaultApi.GetFolderByPath(connection, path);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal void DeleteFolder(string connectionId, long folderId, bool deleteUnconditionally)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                _vaultApi.DeleteFolder(connection, folderId, deleteUnconditionally);
                return;
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal void DeleteFile(string connectionId, VaultFileDto file, bool deleteUnconditionally)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                _vaultApi.DeleteFile(connection, file, deleteUnconditionally);
                return;
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        /// <summary>
        /// Reads the folder at the path.
        /// </summary>
        internal VaultFolderDto GetFolderByPath(string connectionId, string path)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                return _vaultApi.GetFolderByPath(connection, path);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultFolderDto CreateFolder(string connectionId, string path, long parentFolderId, bool createParents = false)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // createParents is passed through unchanged, defaulting to false.
                return _vaultApi.AddFolder(connection, path, parentFolderId, createParents);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultFileDto GetFile(string connectionId, long fileId)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                return _vaultApi.GetFileById(connection, fileId);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultFolderDto[] GetChildFolders(string connectionId, string parentFolderId)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // Returns the array that GetAllFoldersInPath gives for the folder id.
                return _vaultApi.GetAllFoldersInPath(connection, parentFolderId);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal Dictionary<string, VaultFileDto> GetFilesByName(string connectionId, string folderId, bool cachedOnly)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // Localhost and IncludeLibraryFilesOnly are numeric; any nonzero value is passed
                // as true, zero as false.
                return _vaultApi.GetAllFilesInPath(connection, folderId, cachedOnly,
                    Localhost != 0,IncludeLibraryFilesOnly != 0);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal IEnumerable<VaultFileArray> GetFileArrays(string connectionId, long[] fileIds)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                return _vaultApi.GetFilesByHistoryType(connection, fileIds);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal List<VaultFolderDto> GetFolderChildren(string connectionId, long fileId)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // The fileId argument goes to the API as the parent id.
                return _vaultApi.GetFoldersByParentId(connection, fileId);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultAcquireFilesResultDto AcquireFiles(string connectionId, VaultFileDto fileDto = null,
            long[] fileIds = null)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // Both optional arguments are forwarded as given, including null, so the API
                // decides which of fileDto or fileIds to use.
                return _vaultApi.AcquireFiles(connection, fileDto, fileIds);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal void ValidateCheckout(string connectionId, object fileAssocArray, bool performAsyncTransition)
        {
            // An unknown id throws even though the connection object itself is not used in the
            // check.
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // Three outcomes: with results, a false verification throws; without results but
                // with a transition requested, FileNotFoundException is thrown; without results
                // and without a transition the method simply returns.
                if (fileAssocArray != null)
                {
                    var success = _vaultApi.VerifyAcquireResults(fileAssocArray, performAsyncTransition);
                    if (!success)
                    {
                        throw new InvalidOperationException($"{Resources.GetString("StrFailedToUpdatePropertyLifecycleState")}");
                    }
                }
                else if (performAsyncTransition)
                {
                    throw new FileNotFoundException(Resources.GetString("StrFailedToUpdatePropertyLifecycleStateConnectionNotFound"), Resources.GetString("StrFileNotFoundInVault"));
                }
                return;
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }

        internal VaultFileDto CreateFile(string connectionId, string destFolderPath, string newFileName, string sourceFilePath)
        {
            if (_vaultConnections.TryGetValue(connectionId, out var connection))
            {
                // A null and an empty string fill two positional arguments, and ForceOverwrite and
                // Localhost become true when nonzero.
                return _vaultApi.AddOrUpdateFile(connection, destFolderPath, newFileName, sourceFilePath, null, "",
                    ForceOverwrite != 0, Localhost != 0);
            }
            throw new InvalidOperationException($"{Resources.GetString("StrConnectionNotFound")}{connectionId}{Resources.GetString("StrConnectionNotFoundEnd")}");
        }
    }
}
