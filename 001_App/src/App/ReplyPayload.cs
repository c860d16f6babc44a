/*
 * Carries reply text, an official flag, and id arrays for attached file versions, images, drawing
 * revisions and uploads.
 */
namespace App
{
    public sealed class ReplyPayload
    {
        public string Body { get; set; }

        public bool Official { get; set; }

        public long[] FileVersionIds { get; set; }

        public int[] ImageIds { get; set; }

        public int[] DrawingRevisionIds { get; set; }

        public string[] UploadIds { get; set; }
    }
}
