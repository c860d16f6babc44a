/*
 * Lists, finds, downloads and uploads documents in folders of a remote service through one
 * DocumentRestClient. That client is created for the given endpoint in the constructor and is the
 * only state an instance keeps. Listing deserializes the service's list response and extracts
 * documents from it, and finding and the upload-folder check each run a fresh listing. Downloads
 * first check that the target file stays inside the download folder, then fetch any requested
 * extras into a per-document subfolder before the document itself, blocking on each async call.
 * Uploads send either form fields or serialized details and throw when the response carries a
 * non-empty status or error message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// DeserializeResponse, used by GetDocuments, is not declared here, so it comes from
    /// SeldedexClientBase.
    /// </summary>
    internal sealed class SeldedexDocumentClient : SeldedexClientBase
    {
        public SeldedexDocumentClient(string endpoint)
        {
            DocumentService = new DocumentRestClient(endpoint);
        }
        private DocumentRestClient documentService;
        private DocumentRestClient DocumentService
        {
            get
            {
                return documentService;
            }

            set
            {
                documentService = value;
            }
        }
        /// <summary>
        /// Nothing is cached: every call queries the service, so FindDocument and
        /// GetProperFolderToUploadFile each cost one round trip.
        /// </summary>
        public IEnumerable<Talnelia.Seldedex.Dto.Document.SeldedexDocument> GetDocuments(Talnelia.Seldedex.Dto.Folder.SeldedexFolder folder)
        {
            return DocumentListExtractor.Extract(DeserializeResponse<Talnelia.Seldedex.Dto.Document.DocumentListsResponse>(DocumentService.GetDocumentList(folder)));
        }
        /// <summary>
        /// Compares the name SeldedexFileNameReader gives each document using FlagChecker.AreEqual.
        /// It returns null for an empty folder or no match, and the first match when names repeat.
        /// </summary>
        public Talnelia.Seldedex.Dto.Document.SeldedexDocument FindDocument(Talnelia.Seldedex.Dto.Folder.SeldedexFolder folder, string documentName)
        {
            return GetDocuments(folder).FirstOrDefault(document => FlagChecker.AreEqual(SeldedexFileNameReader.GetFileName(document), documentName));
        }
        /// <summary>
        /// The folder takes a new version of the document when it already lists a document with
        /// that number (its DocRef, ignoring case); otherwise null.
        /// </summary>
        public Talnelia.Seldedex.Dto.Folder.SeldedexFolder GetProperFolderToUploadFile(Talnelia.Seldedex.Dto.Folder.SeldedexFolder folder, string documentNumber)
        {
            return GetDocuments(folder).Any(document => string.Equals(document.DocRef, documentNumber, StringComparison.OrdinalIgnoreCase)) ? folder : null;
        }
        public bool DownloadDocument(string downloadPath, Talnelia.Seldedex.Dto.Document.SeldedexDocument document, bool downloadMarkups, bool downloadAttachments, bool downloadAssociations, string fileName = null)
        {
            // Normalizing first means the containment check and every later Combine start from a
            // path that ends in the separator.
            downloadPath = EnsureTrailingSeparator(downloadPath);
            var targetPath = downloadPath;
            var documentFileName = fileName ?? SeldedexFileNameReader.GetFileName(document);

            // Rejects a file name that resolves outside downloadPath, for example one with ".."
            // segments. It returns false before any folder is created or the service is called.
            if (!IsWithinFolder(downloadPath, SingletonHolder0849.Combine(downloadPath, documentFileName)))
            {
                return false;
            }

            // Every requested extra uses the same subfolder named after the document.
            // CreateSubFolder only creates it when absent, so up to three calls yield the same
            // path.
            if (downloadMarkups)
            {
                targetPath = CreateSubFolder(downloadPath, documentFileName);
                DocumentService.DownloadMarkupsAsync(document, SingletonHolder0849.Combine(targetPath, StringTable.Get(217675))).GetAwaiter().GetResult();
            }

            if (downloadAttachments)
            {
                targetPath = CreateSubFolder(downloadPath, documentFileName);
                DocumentService.DownloadAttachmentsAsync(document, SingletonHolder0849.Combine(targetPath, StringTable.Get(217706))).GetAwaiter().GetResult();
            }

            if (downloadAssociations)
            {
                targetPath = CreateSubFolder(downloadPath, documentFileName);
                DocumentService.DownloadAttachmentsAsync(document, SingletonHolder0849.Combine(targetPath, StringTable.Get(217745))).GetAwaiter().GetResult();
            }

            // The document itself always goes straight into downloadPath, never into the
            // subfolder, whichever extras were requested.
            var filePath = SingletonHolder0849.Combine(downloadPath, documentFileName);

            var results = DocumentService.DownloadDocumentAsync(document, filePath).GetAwaiter().GetResult();

            // If DownloadResultsIsExceptionReader does not flag the results, FlagValueReader2's
            // flag is mapped to 1 or 0 and compared with a table constant. Otherwise the result is
            // whether another table constant is nonzero.
            if (!DownloadResultsIsExceptionReader.GetFlag(results))
            {
                return (FlagValueReader2.GetValue(results) ? 1 : 0) == ConstantTable.Get(60560);
            }
            return ConstantTable.Get(60564) != 0;
        }
        public Talnelia.Seldedex.Dto.Document.DocumentUploadResponse UploadDocument(string filePath, Talnelia.Seldedex.Dto.Folder.SeldedexFolder folder, Talnelia.Seldedex.Dto.Document.DocumentUploadPropertiesDto properties, string fileName = null)
        {
            // A caller-supplied name overrides the one taken from filePath, so the uploaded name
            // may differ from the local file.
            fileName = fileName ?? FileNameExtractor.Extract(filePath);
            var form = StringMapFactory.Invoke();

            FormFieldWriter.Add(form, StringTable.Get(217808), UploadDocumentReferenceReader.Format(properties));
            FormFieldWriter.Add(form, StringTable.Get(217827), DocumentUploadPropertiesRevisionNumberReader.Get(properties));
            FormFieldWriter.Add(form, StringTable.Get(217844), UploadDocTitleReader.Format(properties));

            // The flag is copied into a local because ReferenceBoolReader.Convert takes it by ref.
            // Its text then passes through LowerCaser.Normalize before being added.
            var uploadFlag = UploadFlagReader.Read(properties);
            FormFieldWriter.Add(form, StringTable.Get(217871), LowerCaser.Normalize(ReferenceBoolReader.Convert(ref uploadFlag)));

            FormFieldWriter.Add(form, StringTable.Get(217908), DocumentUploadPropertiesDtoRevisionNotesReader.Get(properties));

            var results = DocumentService.UploadDocument(folder, fileName, filePath, form);

            var deserialized = ResponseDeserializer.Deserialize<Talnelia.Seldedex.Dto.Document.DocumentUploadResponse>(results, DefaultPath.Value);
            
            // Any non-empty upload status counts as failure. The message joins table strings, the
            // file name, the response id and the status at the indices the table constants give,
            // and is thrown.
            if (!StringNullOrEmptyChecker.Check(DocumentUploadResponseUploadStatusReader.GetStatus(deserialized)))
            {
                var messageParts = StringArrayFactory.CreateStringArray(ConstantTable.Get(60568));
                messageParts[ConstantTable.Get(60572)] = StringTable.Get(217935);
                messageParts[ConstantTable.Get(60576)] = fileName;
                messageParts[ConstantTable.Get(60580)] = StringTable.Get(217992);
                messageParts[ConstantTable.Get(60584)] = ResponseIdReader.GetId(deserialized);
                messageParts[ConstantTable.Get(60588)] = StringTable.Get(218027);
                messageParts[ConstantTable.Get(60592)] = DocumentUploadResponseUploadStatusReader.GetStatus(deserialized);

                throw ExceptionFactory.Create(StringConcatenator.Join(messageParts));
            }

            return deserialized;
        }
        public Talnelia.Seldedex.Dto.Document.DocUploadResponseWithCustomAttributes UploadDocumentWithCustomAttributes(string filePath, Talnelia.Seldedex.Dto.Folder.SeldedexFolder folder, Talnelia.Seldedex.Dto.Document.UploadFileDetails uploadDetails, string fileName = null)
        {
            fileName = fileName ?? FileNameExtractor.Extract(filePath);
            // Unlike UploadDocument, the details travel as one serialized payload rather than
            // separate form fields.
            var serializedDetails = JsonSerializer3.Serialize(uploadDetails);

            var results = DocumentService.UploadDocumentWithCustomAttributes(folder, fileName, filePath, serializedDetails);
            
            var deserialized = JsonConvert.DeserializeObject<Talnelia.Seldedex.Dto.Document.DocUploadResponseWithCustomAttributes>(results);
            // A non-empty error message raises an exception whose text contains the file name and
            // that message.
            if (!StringNullOrEmptyChecker.Check(UploadErrorMessageReader.GetStatus(deserialized)))
            {
                throw ExceptionFactory.Create(ThreeStringConcatenator.Concat(InstanceHolder1332.Format(StringTable.Get(218062), fileName, UploadErrorMessageReader.GetStatus(deserialized)), StringTable.Get(218171), UploadErrorMessageReader.GetStatus(deserialized)));
            }
            return deserialized;
        }
        /// <summary>
        /// Builds the subfolder path from the folder, file name and separator with a table format
        /// string, creating the directory if absent. If building throws, folderPath with its
        /// separator is returned. If the existence check or creation throws, the built path is
        /// returned without a guaranteed directory.
        /// </summary>
        private string CreateSubFolder(string folderPath, string fileName)
        {
            folderPath = EnsureTrailingSeparator(folderPath);
            var filePath = folderPath;
            try
            {
                filePath = ThreeValueFormatter.Build(StringTable.Get(218202), folderPath, fileName, Path.DirectorySeparatorChar);
                if (!DirectoryExistenceChecker.Exists(filePath))
                {
                    DirectoryCreator.Create(filePath);
                }
            }
            catch (Exception)
            {
            }
            return filePath;
        }
        /// <summary>
        /// Both paths are made absolute first, so ".." segments are resolved before comparing. For
        /// example, base "C:\dl" becomes "C:\dl\", and "C:\dl\..\x" becomes "C:\x", which fails the
        /// prefix test.
        /// </summary>
        private static bool IsWithinFolder(string folderPath, string path)
        {
            var basePath = Path.GetFullPath(folderPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            // The length test rejects a path equal to the folder itself, such as an empty file
            // name. The prefix test ignores case.
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Leaves a path already ending in the separator unchanged. Otherwise it rebuilds it from
        /// the path and the separator through a StringTable format string.
        /// </summary>
        private static string EnsureTrailingSeparator(string folderPath)
        {
            var separator = Path.DirectorySeparatorChar;
            if (!SuffixMatcher.Invoke(folderPath, CharToStringConverter.Convert(ref separator)))
            {
                folderPath = InstanceHolder1332.Format(StringTable.Get(126640), folderPath, Path.DirectorySeparatorChar);
            }
            return folderPath;
        }
    }
}
