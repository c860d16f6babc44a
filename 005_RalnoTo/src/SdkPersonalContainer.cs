/*
 * Keeps a local copy of a personal container's info and moves it to and from two web services. The
 * container service handles create, retrieve, update and delete, and the file service handles
 * uploads, downloads, renames and deletes. Batch methods are static, take lists and map each
 * OperationResult to an SdkResult. The single-item instance methods wrap them with a one-element
 * list and read result 0. After a successful file call, MaintainFileInfo edits the container's
 * cached file list to match without another retrieve; that edit lives only in the local info
 * object. Container calls go through the shared Proxy(), while each file call creates a new
 * file-service proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalnoTo.PersonalContainerService;
using RalnoTo.PersonalFileService;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.IO;

namespace RalnoTo
{
    /// <summary>
    /// Wraps one PersonalContainerInfo and forwards reads and writes to it, so edits through the
    /// properties change the same object that is later sent to the service. The proxy is static and
    /// shared by every instance in the process; each instance keeps its own token.
    /// </summary>
    public class SdkPersonalContainer
    {
        /// <summary>
        /// Created when the class is initialised and shared by all instances and static methods.
        /// </summary>
        private static PersonalContainerClient _proxy = SdkUtilities.GetPersonalContainerProxy();
        /// <summary>
        /// Every container-service call gets its client here, handing SdkUtilities.Renewed the
        /// shared field by reference together with the factory; the client it returns is the one
        /// used for the call.
        /// </summary>
        private static PersonalContainerClient Proxy() => SdkUtilities.Renewed(ref _proxy, SdkUtilities.GetPersonalContainerProxy);
        /// <summary>
        /// The token given to this object; calls made for this container use it.
        /// </summary>
        private string _token;
        /// <summary>
        /// The wrapped service object. Name, ParentID, FileInfo, SubContainerInfo and Urls read and
        /// write it directly, and the batch Create and Update send this same instance.
        /// </summary>
        private PersonalContainerInfo _personalContainerInfo;
        /// <summary>
        /// Cache for the SubContainers property; null means not yet loaded, and only that getter
        /// fills it.
        /// </summary>
        private SdkPersonalContainer[] _subContainers;

        /// <summary>
        /// Brings the container's cached Files array in line with one file operation that succeeded
        /// on the file service. It works on a List copy of the array and writes a new array back at
        /// the end. When the list stays null (Delete or Update with no Files yet), nothing is
        /// written and Files stays null.
        /// </summary>
        private static void MaintainFileInfo(SdkPersonalContainer personalContainer, PersonalFileService.FileInfo fileInfo, UpdateType updateType)
        {
            List<PersonalContainerService.FileInfo> fileInfoList = null;

            switch (updateType)
            {
                // New appends a fresh entry built from the uploaded file's info; IDs are not
                // checked, so adding the same ID twice gives two entries.
                case UpdateType.New:
                    PersonalContainerService.FileInfo info = new PersonalContainerService.FileInfo();
                    // A null Files array is treated as empty, so the first upload creates a
                    // one-element array.
                    if (personalContainer.FileInfo == null)
                    {
                        fileInfoList = new List<PersonalContainerService.FileInfo>();
                    }
                    else
                    {
                        fileInfoList = personalContainer.FileInfo.ToList();
                    }
                    info.ID = fileInfo.ID;
                    info.Name = fileInfo.Name;
                    info.FileType = PersonalContainerService.FileType.PersonalFile;
                    info.ParentID = fileInfo.ParentID;
                    info.SizeInBytes = fileInfo.SizeInBytes;
                    fileInfoList.Add(info);
                    break;
                case UpdateType.Delete:
                    fileInfoList = personalContainer.FileInfo == null ? null : personalContainer.FileInfo.ToList();
                    if (fileInfoList != null)
                    {
                        // Only the first entry with a matching ID is removed. Example: Files [A,
                        // B, C] and a delete of B gives FindIndex 1, so the list becomes [A, C]
                        // and is written back as a two-element array. An ID that is not present
                        // leaves the contents unchanged.
                        int index = fileInfoList.FindIndex(f => f.ID == fileInfo.ID);
                        if (index >= 0) fileInfoList.RemoveAt(index);
                    }
                    break;
                // Update renames in place: ToList copies references, so the matched entry is the
                // same object held in the old array. SizeInBytes is not touched.
                case UpdateType.Update:
                    fileInfoList = personalContainer.FileInfo == null ? null : personalContainer.FileInfo.ToList();
                    if (fileInfoList != null)
                    {
                        int index = fileInfoList.FindIndex(f => f.ID == fileInfo.ID);
                        if (index >= 0)
                        {
                            fileInfoList[index].ID = fileInfo.ID;
                            fileInfoList[index].Name = fileInfo.Name;
                            fileInfoList[index].FileType = PersonalContainerService.FileType.PersonalFile;
                            fileInfoList[index].ParentID = fileInfo.ParentID;
                        }
                    }
                    break;
            }
            // Writes a new array even when nothing changed, replacing the reference held by the
            // info object.
            if (fileInfoList != null) personalContainer.FileInfo = fileInfoList.ToArray();
        }


        /// <summary>
        /// Creates an unsaved container: its info is empty, so ID is Guid.Empty and Save will take
        /// the create path.
        /// </summary>
        public SdkPersonalContainer(String token)
        {
            _token = token;
            _personalContainerInfo = new PersonalContainerInfo();
            _subContainers = null;
        }

        /// <summary>
        /// Loads an existing container from the service with a one-ID Retrieve using the given
        /// token.
        /// </summary>
        public SdkPersonalContainer(Guid personalContainerID, String token)
        {
            Guid[] IDs = new Guid[] { personalContainerID };
            PersonalContainerInfo[] containerInfos = new PersonalContainerInfo[1];
            PersonalContainerService.OperationResult[] opResults = new PersonalContainerService.OperationResult[1];
            _token = token;

            _personalContainerInfo = new PersonalContainerInfo();

            // The placeholder info created above is replaced by the entry the service returned in
            // slot 0 of the array.
            opResults = Proxy().Retrieve(_token, IDs, out containerInfos);
            _personalContainerInfo = containerInfos[0];
            _subContainers = null;
        }

        #region "API methods used for Batched operations"

        /// <summary>
        /// Retrieves several containers in one call. Every OperationResult becomes an SdkResult,
        /// but only successful ones get a ResultObject (a new wrapper around the returned info), so
        /// callers must check Success before casting ResultObject.
        /// </summary>
        public static List<SdkResult> GetPersonalContainers(List<Guid> personalContainerIDs, string token)
        { 
            PersonalContainerInfo[] personalContainerInfos;

            List<SdkResult> sdkResults = new List<SdkResult>();
            Guid[] IDs = personalContainerIDs.ToArray();
            
            PersonalContainerService.OperationResult[] opResults = Proxy().Retrieve(token, IDs, out  personalContainerInfos);

            foreach (PersonalContainerService.OperationResult r in opResults)
            {
                SdkResult sdkResult = new SdkResult();
                sdkResult.ID = r.ID;
                sdkResult.ObjectID = r.ObjectID;
                sdkResult.IndexInBatch = r.IndexInBatch;
                sdkResult.Message = r.Message;
                sdkResult.Success = r.Success;

                if (r.Success)
                {
                    // Built with the token argument, so later calls on the result use that token.
                    SdkPersonalContainer result = new SdkPersonalContainer(token);
                    // The info is picked by IndexInBatch, not by loop position, so each result is
                    // matched to the right container whatever order the service returns them in.
                    result._personalContainerInfo = personalContainerInfos[sdkResult.IndexInBatch];
                    sdkResult.ResultObject = result;
                }

                sdkResults.Add(sdkResult);
            }
            return sdkResults;
        }

        /// <summary>
        /// Creates the given containers in one batch call. The array sent holds the wrappers' own
        /// info objects, not copies, so the service sees every edit made through the properties.
        /// </summary>
        public static List<SdkResult> AddPersonalContainers(List<SdkPersonalContainer> personalContainers, string token)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            List<PersonalContainerInfo> personalContainerInfos = new List<PersonalContainerInfo>();
            foreach (SdkPersonalContainer spc in personalContainers)
            {
                PersonalContainerInfo pci = new PersonalContainerInfo();
                // The new object made above is discarded; pci now refers to the wrapper's own
                // info.
                pci = spc._personalContainerInfo;
                personalContainerInfos.Add(pci);
            }
            PersonalContainerService.OperationResult[] opResults = Proxy().Create(token, personalContainerInfos.ToArray());
            foreach (PersonalContainerService.OperationResult r in opResults)
            {
                SdkResult sdkResult = new SdkResult();
                sdkResult.ID = r.ID;
                sdkResult.ObjectID = r.ObjectID;
                sdkResult.IndexInBatch = r.IndexInBatch;
                sdkResult.Message = r.Message;
                sdkResult.Success = r.Success;
                // Runs for every result, successful or not: the wrapper at IndexInBatch gets
                // ObjectID as its ID and is itself returned as ResultObject.
                // personalContainerInfos[i] is the same object as that wrapper's info, so the
                // ParentID line assigns the value it already has.
                personalContainers[sdkResult.IndexInBatch]._personalContainerInfo.ID = sdkResult.ObjectID;
                personalContainers[sdkResult.IndexInBatch].ParentID = personalContainerInfos[sdkResult.IndexInBatch].ParentID;
                sdkResult.ResultObject = personalContainers[sdkResult.IndexInBatch];
                sdkResults.Add(sdkResult);
            }
            return sdkResults;
        }

        /// <summary>
        /// Sends the wrappers' own info objects to Update in one batch. Results are mapped back as
        /// in AddPersonalContainers: ObjectID is written into each wrapper's ID and the wrapper
        /// itself is returned as ResultObject.
        /// </summary>
        public static List<SdkResult> SavePersonalContainers(List<SdkPersonalContainer> personalContainers, string token)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            List<PersonalContainerInfo> personalContainerInfos = new List<PersonalContainerInfo>();
            foreach (SdkPersonalContainer spc in personalContainers)
            {
                PersonalContainerInfo pci = new PersonalContainerInfo();
                pci = spc._personalContainerInfo;
                personalContainerInfos.Add(pci);
            }
            PersonalContainerService.OperationResult[] opResults = Proxy().Update(token, personalContainerInfos.ToArray());
            foreach (PersonalContainerService.OperationResult r in opResults)
            {
                SdkResult sdkResult = new SdkResult();
                sdkResult.ID = r.ID;
                sdkResult.ObjectID = r.ObjectID;
                sdkResult.IndexInBatch = r.IndexInBatch;
                sdkResult.Message = r.Message;
                sdkResult.Success = r.Success;
                personalContainers[sdkResult.IndexInBatch]._personalContainerInfo.ID = sdkResult.ObjectID;
                personalContainers[sdkResult.IndexInBatch].ParentID = personalContainerInfos[sdkResult.IndexInBatch].ParentID;
                sdkResult.ResultObject = personalContainers[sdkResult.IndexInBatch];
                sdkResults.Add(sdkResult);
            }
            return sdkResults;
        }

        /// <summary>
        /// Deletes by ID in one call and returns only status. No local wrapper is changed, so
        /// existing SdkPersonalContainer objects for these IDs keep their old info.
        /// </summary>
        public static List<SdkResult> DeletePersonalContainers(List<Guid> personalContainerIDs, string token)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            Guid[] IDs = personalContainerIDs.ToArray();
            PersonalContainerService.OperationResult[] opResults = Proxy().Delete(token, IDs);
            foreach (PersonalContainerService.OperationResult r in opResults)
            {
                SdkResult sdkResult = new SdkResult();
                sdkResult.ID = r.ID;
                sdkResult.ObjectID = r.ObjectID;
                sdkResult.IndexInBatch = r.IndexInBatch;
                sdkResult.Message = r.Message;
                sdkResult.Success = r.Success;
                sdkResults.Add(sdkResult);
            }
            return sdkResults;
        }


        /// <summary>
        /// Collects each wrapper's ID and delegates to the Guid overload; the string round trip
        /// yields an equal Guid.
        /// </summary>
        public static List<SdkResult> DeletePersonalContainers(List<SdkPersonalContainer> personalContainers, string token)
        {
            List<SdkResult> sdkResults = new List<SdkResult>();
            List<Guid> IDs = new List<Guid>();
            foreach (SdkPersonalContainer spc in personalContainers)
            {
                Guid id = new Guid(spc.ID.ToString());
                IDs.Add(id);
            }
            sdkResults = DeletePersonalContainers(IDs, token);
            return sdkResults;
        }

        /// <summary>
        /// Deletes files from the given container through a new file-service proxy, using that
        /// container's token.
        /// </summary>
        public static List<SdkResult> DeleteFiles(List<Guid> fileIDs, SdkPersonalContainer personalContainer)
        {
            PersonalFileService.PersonalFileClient pfProxy = SdkUtilities.GetPersonalFileProxy();

            List<SdkResult> sdkResults = new List<SdkResult>();
            List<PersonalFileInfo> fileInfoList = new List<PersonalFileInfo>();
            foreach (Guid id in fileIDs)
            {
                PersonalFileInfo fileInfo = new PersonalFileInfo();
                // Each request carries only the file ID, with the container's ID as parent.
                fileInfo.ID = id;
                fileInfo.ParentID = personalContainer.ID;
                fileInfoList.Add(fileInfo);
            }
            // Uses the token of the given container.
            PersonalFileService.OperationResult[] opResults = pfProxy.Delete(personalContainer._token, fileInfoList.ToArray());
            foreach (PersonalFileService.OperationResult r in opResults)
            {
                SdkResult sdkResult = new SdkResult();
                sdkResult.ID = r.ID;
                sdkResult.ObjectID = r.ObjectID;
                sdkResult.IndexInBatch = r.IndexInBatch;
                sdkResult.Message = r.Message;
                sdkResult.Success = r.Success;
                sdkResults.Add(sdkResult);
                // For each deleted file, the matching entry is dropped from the container's cached
                // list; failed deletes leave the list as it was.
                if (sdkResult.Success)
                {
                    PersonalFileService.FileInfo fileInfo = new PersonalFileService.FileInfo();
                    fileInfo.ID = sdkResult.ObjectID;
                    MaintainFileInfo(personalContainer, fileInfo, UpdateType.Delete);
                }
            }
            return sdkResults;
        }
        #endregion // End of API methods used for Batched operations

        #region "Wrappers around non-batched PersonalFile web service calls"

        /// <summary>
        /// Downloads into targetPath using this container's ID and token.
        /// </summary>
        public SdkResult GetFile(Guid fileID, string targetPath)
        {
            return GetFile(fileID, targetPath, this);
        }


        /// <summary>
        /// Downloads one file. The stream is saved to disk only when the target directory already
        /// exists and the call succeeded; a missing directory turns the result into a failure.
        /// </summary>
        public static SdkResult GetFile(Guid fileID, string targetFilePath, SdkPersonalContainer personalContainer)
        {
            PersonalFileService.PersonalFileClient pfProxy = SdkUtilities.GetPersonalFileProxy();

            PersonalFileService.FileInfo fileInfo = new PersonalFileService.FileInfo();
            SdkResult sdkResult = new SdkResult();

            fileInfo.ID = fileID;
            fileInfo.ParentID = personalContainer.ID;        
            fileInfo.FileType = PersonalFileService.FileType.PersonalFile;           
            Stream st;
            // Only the first OperationResult is read, since a single RetrieveFile returns the file
            // content through st.
            PersonalFileService.OperationResult[] opResults = pfProxy.RetrieveFile(fileInfo, personalContainer._token, out st);
            sdkResult.ID = opResults[0].ID;
            sdkResult.ObjectID = opResults[0].ObjectID;
            sdkResult.Message = opResults[0].Message;
            sdkResult.Success = opResults[0].Success;
            sdkResult.ResultObject = st;

            // if the target path is valid and the retrieve was successful, save the stream as a file
            // in the target path.
            if (Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(targetFilePath))) && sdkResult.Success)
            {
                SdkFileTransfer.SaveStreamToFile(st, targetFilePath);
                // Confirms SaveStreamToFile actually produced the file; a missing file is reported
                // by exception rather than through the result.
                if (!File.Exists(targetFilePath))
                {
                    throw new System.IO.FileNotFoundException("The file was retrieved but was not created in the target path. Check that the path and permissions are valid.");
                }
            }
            else if (sdkResult.Success)
            {
                // Reached when the service call succeeded but the directory is missing: nothing is
                // saved and the result is turned into a failure. A failed service call keeps its
                // own message.
                sdkResult.Success = false;
                sdkResult.Message = "The target directory does not exist.";
            }

            // Reached on both the saved and unsaved paths before returning.
            st.Close();
            return sdkResult;
 
        }


        /// <summary>
        /// Renames one file on the file service. pfInfo is the request and becomes ResultObject,
        /// and fInfo mirrors it so MaintainFileInfo can give the container's cached entry the new
        /// name.
        /// </summary>
        public static SdkResult UpdateFile(Guid fileID, string Name, SdkPersonalContainer personalContainer)
        {
            PersonalFileService.PersonalFileClient pfProxy = SdkUtilities.GetPersonalFileProxy();
            PersonalFileInfo pfInfo = new PersonalFileInfo();
            PersonalFileInfo[] filesInfo = new PersonalFileInfo[1];
            PersonalFileService.FileInfo fInfo = new PersonalFileService.FileInfo();
            pfInfo.ID = fileID;
            pfInfo.Name = Name;
            pfInfo.ParentID = personalContainer.ID;

            fInfo.ID = pfInfo.ID;
            fInfo.Name = pfInfo.Name;
            fInfo.ParentID = pfInfo.ParentID;

            filesInfo[0] = pfInfo;     
            fInfo.Name = pfInfo.Name;
            // Uses the container's token; only the first result is read, since exactly one file is
            // sent.
            PersonalFileService.OperationResult[] opResults = pfProxy.UpdateFileInfo(personalContainer._token, filesInfo);
            SdkResult sdkResult = new SdkResult();
            sdkResult.ID = opResults[0].ID;
            sdkResult.ObjectID = opResults[0].ObjectID;
            sdkResult.IndexInBatch = opResults[0].IndexInBatch;
            sdkResult.Message = opResults[0].Message;
            sdkResult.Success = opResults[0].Success;
            sdkResult.ResultObject = pfInfo;
            if ((sdkResult.Success))
            {
                // Only a successful rename touches the cache, and the cached entry also gets this
                // container as ParentID.
                MaintainFileInfo(personalContainer, fInfo, UpdateType.Update);
            }
            return sdkResult;
        }
        #endregion // End of wrappers around non-batched PersonalFile web service calls

        #region "API methods used for non-batched operations"

        /// <summary>
        /// Chooses create or update by ID, since Guid.Empty means the container has not been stored
        /// yet; either branch sends this object's own info.
        /// </summary>
        public SdkResult Save()
        {
            List<SdkResult> sdkResults;
            bool boolNew = (this.ID == Guid.Empty);
            if (boolNew)
            {
                sdkResults = AddPersonalContainers(new List<SdkPersonalContainer>() { this }, _token);
            }
            else
            {
                sdkResults = SavePersonalContainers(new List<SdkPersonalContainer>() { this }, _token);
            }
            if (sdkResults[0].Success)
            {
                // ResultObject is this same wrapper, so the assignment keeps the info that the
                // batch method already gave the new ID.
                this._personalContainerInfo = ((SdkPersonalContainer)sdkResults[0].ResultObject)._personalContainerInfo;
            }
            return sdkResults[0];
        }

        /// <summary>
        /// Deletes this container by ID with its token; the local info, including ID, is left
        /// unchanged.
        /// </summary>
        public SdkResult Delete()
        {
            List<SdkResult> sdkResults = DeletePersonalContainers(new List<Guid>() { this.ID }, _token);
            return sdkResults[0];
        }
        #endregion // End of API methods used for non-batched operations      

        #region "Instance methods operating on subcontainers"

        /// <summary>
        /// Creates subContainer under this container with this container's token, then reloads this
        /// container so SubContainerInfo includes the new child.
        /// </summary>
        public SdkResult Add(SdkPersonalContainer subContainer)
        {
            // ParentID must be set before the create call, because the batch method sends
            // subContainer's own info.
            subContainer.ParentID = this.ID;
            List<SdkResult> sdkResults = AddPersonalContainers(new List<SdkPersonalContainer>() { subContainer }, _token);
            SdkResult sdkResult = sdkResults[0];
            if (sdkResult.Success)
            {
                // Only the local parameter is reassigned; the caller's object already got its new
                // ID from AddPersonalContainers.
                subContainer = (SdkPersonalContainer)sdkResult.ResultObject;
                // A fresh retrieve by ID whose info replaces this container's, dropping any
                // unsaved edits made through the properties.
                SdkPersonalContainer pc = new SdkPersonalContainer(this.ID, _token);
                this._personalContainerInfo = pc._personalContainerInfo;
            }
            return sdkResult;
        }

        /// <summary>
        /// Loads one subcontainer by position in SubContainerInfo, making a new service call each
        /// time instead of using the SubContainers cache.
        /// </summary>
        public SdkPersonalContainer SubContainer(int index)
        {
            // Valid indexes run from 0 to Count-1: with three entries, both 3 and -1 return null.
            if (index < 0 || index > SubContainerInfo.Count()-1)
            {
                return null;
            }
            else
            {
                Guid id = this.SubContainerInfo[index].ID;
                return new SdkPersonalContainer(id, _token);
            }
        }
        #endregion // End of instance methods operating on subcontainers        

        #region "Instance methods operating on Files within the container"

        /// <summary>
        /// Uploads a local file into this container without unzipping.
        /// </summary>
        public SdkResult AddFile(String filename)
        { 
            return AddFile(filename, this, false);
        }

        public SdkResult AddFile(String filename, bool Unzip)
        {
            return AddFile(filename, this, Unzip);
        } 

        public SdkResult AddFile(String filename, SdkPersonalContainer personalContainer)
        {
            return AddFile(filename, personalContainer, false);
        }


        /// <summary>
        /// Uploads one local file. The token is this instance's, while the parent and the cache
        /// updated afterwards belong to personalContainer, so the two can differ.
        /// </summary>
        public SdkResult AddFile(String filename, SdkPersonalContainer personalContainer, bool Unzip)
        {
            SdkResult sdkResult = new SdkResult();
            // A missing local file makes no service call and returns a failure naming the path.
            if (File.Exists(filename))
            {
                PersonalFileService.PersonalFileClient pfProxy = SdkUtilities.GetPersonalFileProxy();
                PersonalFileService.FileInfo fInfo = new PersonalFileService.FileInfo();
                // Name is the path exactly as passed, including any directory part.
                fInfo.Name = filename;
                fInfo.FileType = PersonalFileService.FileType.PersonalFile;
                fInfo.ParentID = personalContainer.ID;
                Stream inputStream = new FileStream(filename, FileMode.Open);
                // The size comes from the opened stream's length, taken before the upload.
                fInfo.SizeInBytes = inputStream.Length;
                PersonalFileService.OperationResult[] opResults = pfProxy.Create(fInfo, _token, Unzip, inputStream);
                inputStream.Close();

                sdkResult.ID = opResults[0].ID;
                sdkResult.ObjectID = opResults[0].ObjectID;
                sdkResult.IndexInBatch = opResults[0].IndexInBatch;
                sdkResult.Message = opResults[0].Message;
                sdkResult.Success = opResults[0].Success;
                sdkResult.ResultObject = inputStream;
                // The service-assigned ID is copied into fInfo so the cached entry added below
                // carries it.
                fInfo.ID = sdkResult.ObjectID;
                if (sdkResult.Success) MaintainFileInfo(personalContainer, fInfo, UpdateType.New);
            }
            else
            {
                sdkResult.Message = string.Format("File does not exist: {0}", filename);
                sdkResult.Success = false;
            }
            return sdkResult;
        }

        /// <summary>
        /// Single-file delete through the batch path; the returned list holds one entry per result.
        /// </summary>
        public List<SdkResult> DeleteFile(Guid fileID)
        {
            return DeleteFiles(new List<Guid>() { fileID }, this);
        }

        public List<SdkResult> DeleteFiles(List<Guid> fileIDs)
        {
            return DeleteFiles(fileIDs, this);
        }


        /// <summary>
        /// Renames a file in this container using its token.
        /// </summary>
        public SdkResult UpdateFile(Guid fileID, String FileName)
        {
            return UpdateFile(fileID, FileName, this);
        }
        #endregion // End of instance methods operating on Files within the container

        #region "Properties"
        /// <summary>
        /// Sets the ID without going through a service call; visible only within the assembly.
        /// </summary>
        internal void SetID(Guid id)
        {
            _personalContainerInfo.ID = id;
        }

        /// <summary>
        /// Read-only publicly; Guid.Empty marks a container not yet created, which Save relies on.
        /// </summary>
        public Guid ID
        {
            get { return this._personalContainerInfo.ID; }
        }

        public String Name
        {
            get { return this._personalContainerInfo.Name; }
            set { this._personalContainerInfo.Name = value; }
        }

        public Guid ParentID
        {
            get { return this._personalContainerInfo.ParentID; }
            set { this._personalContainerInfo.ParentID = value; }
        }

        /// <summary>
        /// Setting this replaces the whole wrapped object, so later property edits and saves act on
        /// the new one.
        /// </summary>
        public PersonalContainerInfo PersonalContainerInformation
        {
            get { return _personalContainerInfo; }
            set { _personalContainerInfo = value; }
        }

        /// <summary>
        /// The container's cached file list, which may be null; MaintainFileInfo treats null as
        /// empty on add and leaves it null on delete or update.
        /// </summary>
        public PersonalContainerService.FileInfo[] FileInfo
        {
            get { return this._personalContainerInfo.Files; }
            set { this._personalContainerInfo.Files = value; }
        }


        /// <summary>
        /// Entries for child containers; their IDs drive both SubContainer and SubContainers.
        /// </summary>
        public PersonalContainerService.Container[] SubContainerInfo
        {
            get { return this._personalContainerInfo.SubContainers; }
            set { this._personalContainerInfo.SubContainers = value; }
        }

        /// <summary>
        /// Array of SdkPersonalContainer objects.  
        /// </summary>
        public SdkPersonalContainer[] SubContainers
        {
            get
            {
                // The first access fetches every subcontainer in one batch and caches the array.
                // Entries for failed lookups are null; a null SubContainerInfo means none.
                if (_subContainers == null)
                {
                    if (SubContainerInfo == null)
                    {
                        // A new empty array is returned without caching, so this check repeats on
                        // each access while SubContainerInfo is null.
                        return new SdkPersonalContainer[0];
                    }
                    List<Guid> PersonalContainerIDs = new List<Guid>();
                    foreach (PersonalContainerService.Container container in SubContainerInfo)
                    {
                        PersonalContainerIDs.Add(container.ID);
                    }

                    List<SdkResult> sdkResults = GetPersonalContainers(PersonalContainerIDs, _token);
                    // Slots follow the order of the results, and a failed lookup leaves its slot
                    // null.
                    _subContainers = new SdkPersonalContainer[sdkResults.Count];
                    int i = 0;
                    foreach (SdkResult sdkResult in sdkResults)
                    {
                        _subContainers[i] = (SdkPersonalContainer)sdkResult.ResultObject;
                        i++;
                    }
                }
                return _subContainers;
 
            }

        }

        public PersonalContainerService.Url[] Urls
        {
            get { return this._personalContainerInfo.Urls; }
            set { this._personalContainerInfo.Urls = value; }
        }

        /// <summary>
        /// Used to enumerate the action performed on the parent object with respect to the
        /// MaintainFileInfo call.
        /// </summary>
        private enum UpdateType { Delete, New, Update };

        #endregion // End of Properties     

    }
}
