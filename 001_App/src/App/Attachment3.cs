/*
 * Holds one attachment record and derives its kind from the category id. Type is computed by
 * GetAttachmentType on every read, so it always follows CategoryId and is never stored.
 */
using Talnelia.Bim360.Forge.HelperClasses;
using System;

namespace App
{
    public sealed class Attachment3
    {
        public string Id { get; set; }
        public string ItemId { get; set; }
        public bool isFileUploaded { get; set; }
        public string Url { get; set; }
        public string AsyncState { get; set; }
        public string CategoryId { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string DeletedBy { get; set; }
        public string Urn { get; set; }
        public string UploadUrn { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// With no setter this can only be read, and a value for it in input can't be assigned.
        /// </summary>
        public AttachmentType Type
        {
            get
            {
                return this.GetAttachmentType(this.CategoryId);
            }
        }

        public AttachmentType GetAttachmentType(string categoryId)
        {
            // An exact, case-sensitive string comparison against four fixed ids, so a null or
            // differently cased id falls through to Other.
            if (categoryId == "1f96df11-530f-42cb-89db-1d2d250e0430" ||
                categoryId == "62cf1001-5078-4a8c-ab12-f1f1f0f22d4a" ||
                categoryId == "669518cb-edd6-494c-8b3c-fbedc83d9f93" ||
                categoryId == "c92704c5-a784-4868-9f25-5291babf4890")
            {
                return AttachmentType.Design;
            }
            return AttachmentType.Other;
        }

    }
}
