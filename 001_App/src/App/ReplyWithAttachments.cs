/*
 * Wraps a ReplyPayload together with a separate array of attachment strings.
 */
namespace App
{
    public sealed class ReplyWithAttachments
    {
        public ReplyPayload Reply { get; set; }

        public string[] Attachments { get; set; }
    }
}
