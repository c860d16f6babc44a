/*
 * Chooses a file-sync implementation from a service type and forwards each sync operation to the
 * client's Portfolios API. Most FileSyncProvider methods work out the current portfolio and
 * project again on every call. When there is no current portfolio, they pass null as the portfolio
 * id instead of failing. The three constructor arguments are handed to whichever implementation is
 * built.
 */
#pragma warning disable
using System;
using System.Xml.Serialization;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync.EndPoints.TrimbleIntegration.Config;
using Newtonsoft.Json;


namespace App
{
    internal static class SyncProviderFactory {
        
/// <summary>
/// Documents maps to FileSyncProvider and ProjectSightRFI maps to SecondaryFileSyncProvider. Each
/// call builds a new instance.
/// </summary>
internal static IFileSyncService Create(ServiceTypes.ServiceType serviceType, ProjectSightClient client, Logger logger, TrimbleConfig config){switch(serviceType){case ServiceTypes.ServiceType.Documents:
return new FileSyncProvider(client, logger, config);
case ServiceTypes.ServiceType.ProjectSightRFI:
return new SecondaryFileSyncProvider(client, logger, config);
// Any other value, including an integer cast to the enum that matches no member, throws and
// reports the value it received.
default:throw new ArgumentOutOfRangeException(nameof(serviceType), serviceType, null);
}}
    }
    
    internal sealed class FileSyncProvider : IFileSyncService {
        
/// <summary>
/// All three fields are set once in the constructor and are only read afterwards.
/// </summary>
private ProjectSightClient client;
private Logger logger;private TrimbleConfig config;public FileSyncProvider(ProjectSightClient client, Logger logger, TrimbleConfig config)
{
this.client = client;this.logger = logger;this.config = config;}public void Initialize(){}        
/// <summary>
/// When CurrentPortfolioReader yields no project, null is passed in its place instead of calling
/// ProjectInfo2PortfolioIDReader; the calls below follow the same pattern.
/// </summary>
public FolderItem5 GetItem(string folderId, string fileName){var project=CurrentPortfolioReader.Invoke(client);return client.Portfolios.GetConnectionInfo(project == null ? null : ProjectInfo2PortfolioIDReader.Invoke(project), SlotHolder021.Invoke(ProjectAccessor.GetCurrentProject(client)), folderId, fileName);}        
/// <summary>
/// Only the file id is sent here. Unlike the other lookups, no portfolio or project context is
/// passed.
/// </summary>
public bool ItemExists(string fileId){return client.Portfolios.SendConfigUpdate(fileId);}        
public bool FolderExists(string itemId){var project=CurrentPortfolioReader.Invoke(client);return client.Portfolios.SendRequest(project == null ? null : ProjectInfo2PortfolioIDReader.Invoke(project), SlotHolder021.Invoke(ProjectAccessor.GetCurrentProject(client)), itemId);}        
/// <summary>
/// The entry's id is cast to a document before the download is requested. If the download reports
/// false, the failure is logged with the document's file name and is not thrown, so the caller gets
/// no sign that it failed.
/// </summary>
public void DownloadFile(FileEntry4 entry, string targetId){var document=ExplicitCaster1.CastToType1(FileIdReader.Invoke(entry));var project=CurrentPortfolioReader.Invoke(client);
if(!client.Portfolios.DownloadFile(project == null ? null : ProjectInfo2PortfolioIDReader.Invoke(project), SlotHolder021.Invoke(ProjectAccessor.GetCurrentProject(client)), document, targetId)){
OneValueErrorLogger.Invoke(logger, "Validation failed when having to update the revision of the source file to match the version", DocumentFileNameReader.Invoke(document));}}        
/// <summary>
/// refresh defaults to true, and the final argument is always passed as true.
/// </summary>
public DocumentFolder GetFolder(string itemId, bool refresh = true){var project=CurrentPortfolioReader.Invoke(client);return client.Portfolios.FetchRecord(project == null ? null : ProjectInfo2PortfolioIDReader.Invoke(project), SlotHolder021.Invoke(ProjectAccessor.GetCurrentProject(client)), itemId, refresh, true);}        
public bool IsFileChanged(bool preferLocal, FileEntry4 localEntry, FileEntry4 remoteEntry){return true;}        
public FileVersion UploadFile(string targetId, string itemId, FileEntry4 entry, Talnelia._360Sync.WindowsSync.FileSync.FileSyncInfo syncInfo){return client.Portfolios.GetDocument(targetId, itemId);}        
public void Disconnect(){}    }
}
#pragma warning restore
