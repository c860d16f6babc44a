/*
 * Lays out an RFI issue as a PDF report with iText: the issue's comments and attachments are first
 * flattened into entry lists, and other helpers then write labelled tables, question blocks,
 * comment paragraphs and attachment lines into a layout Document. Table cells go through
 * MakeSimpleCell, which may pass their text through FormatLabel. AddSection pairs a heading
 * paragraph with the divider from SeparatorLine. The nested page event handler draws a header and
 * footer on a page from four static strings, so those strings must hold the wanted text before the
 * event fires.
 */
using App;
using System;
using System.Collections.Generic;
using System.Linq;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf.Canvas;
using iText.IO.Font.Constants;
using iText.Layout.Borders;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    /// <summary>
    /// Helper class to generate PDF reports for Trimble RFI data using iText7
    /// </summary>
    public class TrimbleRFIPdfHelper
    {
        /// <summary>
        /// These four statics are shared by every report built in the process, start empty, and are
        /// read only by HeaderFooterEventHandler when it draws a page.
        /// </summary>
        private static string headerRightText = String.Empty;
        private static string headerLeftText = String.Empty;
        private static string contractNumber = String.Empty;
        private static string rfiProjectId = String.Empty;

        /// <summary>
        /// Build comments list for PDF
        /// </summary>
        private static List<TrimbleCommentEntry> BuildCommentEntries(Issue3 issue)
        {
            var entries = new List<TrimbleCommentEntry>();
            // A null or empty comment collection yields an empty list rather than null, so callers
            // can always iterate the result.
            if (issue.Comments == null || issue.Comments.Count == 0)
                return entries;
            // Comments are sorted oldest first; OrderBy is stable, so comments with equal
            // timestamps keep their original relative order.
            foreach (var comment in issue.Comments.OrderBy(c => c.WhenCreated).ToList())
            {
                // Only a comment whose Type is exactly "RFI" (ordinal, case-sensitive) is skipped;
                // a null Type is not equal and is kept.
                if (!string.Equals(comment.Type, "RFI"))
                {
                    var entry = new TrimbleCommentEntry
                    {
                        Type = comment.Type,
                        Author = comment.CreatedByDisplayName,
                        Text = comment.Text
                    };
                    entry.Date = comment.WhenCreated.ToString("yyyy-MM-dd HH:mm");
                    // AttachedFiles is always set, even when there are no attachments, because
                    // AddComments reads its Count without a null check.
                    entry.AttachedFiles = new List<string>();
                    if (issue.Attachments != null)
                    {
                        // Attachments are matched to this comment by CommentID, so one attachment
                        // shows under every kept comment that shares its ID.
                        var attachmentNames = issue.Attachments.Where(a => a.CommentID == comment.CommentID).Select(a => a.FileName).ToList();
                        entry.AttachedFiles.AddRange(attachmentNames);
                    }
                    entries.Add(entry);
                }
            }
            return entries;
        }

        /// <summary>
        /// Build attachment list for PDF
        /// </summary>
        private static List<TrimbleAttachmentInfo> BuildAttachmentList(Issue3 issue)
        {
            var attachments = new List<TrimbleAttachmentInfo>();
            if (issue.Attachments == null || issue.Attachments.Count == 0)
                return attachments;
            // Takes the ID of the first comment typed "RFI"; if there is none, or Comments is
            // null, the ID is null.
            int? rfiCommentId = issue.Comments?.FirstOrDefault(c => string.Equals(c.Type, "RFI"))?.CommentID;
            // Keeps unlinked attachments plus those on the RFI comment. With a null rfiCommentId
            // the lifted equality matches only attachments whose CommentID is also null, so only
            // unlinked ones survive.
            foreach (var attachment in issue.Attachments.Where(a => !a.CommentID.HasValue || a.CommentID == rfiCommentId).ToList())
            {
                var info = new TrimbleAttachmentInfo
                {
                    FileName = attachment.FileName,
                    FileType = attachment.FileType,
                    Url = attachment.Url
                };
                // Attachments show the date only, while comment entries also carry hours and
                // minutes.
                info.CreatedOn = attachment.WhenCreated.ToString("yyyy-MM-dd");
                attachments.Add(info);
            }
            return attachments;
        }

        /// <summary>
        /// Add RFI Details content
        /// </summary>
        private static void AddRfiDetails(iText.Layout.Document doc, TrimbleRfiDetails details)
        {
            // Define column widths properly - 2 columns: label and value
            float[] columnWidths = { 150f, 350f };
            // The widths are relative: 150 and 350 out of 500 give a 30% label column and a 70%
            // value column across the full page width.
            Table infoTable = new Table(UnitValue.CreatePercentArray(columnWidths)).UseAllAvailableWidth();
            // Dictionary.Add throws on a repeated key, so every label here must stay distinct;
            // null values are accepted.
            var rfiInfo = new Dictionary<string, string>();
            rfiInfo.Add("Project:", details.ProjectName);
            rfiInfo.Add("Contract Number:", details.ContractNumber);
            rfiInfo.Add("State:", details.State);
            rfiInfo.Add("Discipline:", details.Discipline);
            rfiInfo.Add("Status:", details.Status);
            rfiInfo.Add("Specification Section:", details.SpecificationSection);
            rfiInfo.Add("RFI ID:", details.TrimbleRFIProjectID);
            rfiInfo.Add("Station:", details.Station);
            foreach (var kvp in rfiInfo)
            {
                // The label cell keeps its text unchanged, while the value cell goes through
                // FormatLabel, so a value like "A: B" is shown as "A:" and " B" on two lines.
                infoTable.AddCell(MakeSimpleCell(kvp.Key, true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
                infoTable.AddCell(MakeSimpleCell(kvp.Value, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            }
            doc.Add(infoTable);
        }

        /// <summary>
        /// Add Question/Section/Asset content
        /// </summary>
        private static void AddQuestionSection(iText.Layout.Document doc, TrimbleQuestionSection section)
        {
            // A single column spanning the full width, so the title row and the detail row stack
            // vertically.
            float[] columnWidths = { 100f };
            Table sectionTable = new Table(UnitValue.CreatePercentArray(columnWidths)).UseAllAvailableWidth();
            sectionTable.AddCell(MakeSimpleCell(section.Title, true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            // The detail text always contains the colon after "Type", so FormatLabel breaks it:
            // "Type: X | Y" renders as "Type:" then " X | Y".
            sectionTable.AddCell(MakeSimpleCell("Type: " + section.Type + " | " + section.Value, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            doc.Add(sectionTable);
        }

        /// <summary>
        /// Add Comments content
        /// </summary>
        private static void AddComments(iText.Layout.Document doc, List<TrimbleCommentEntry> comments)
        {
            foreach (var comment in comments)
            {
                // String concatenation turns a null Author or Date into empty text rather than
                // failing.
                Paragraph commentHeader = new Paragraph(comment.Author + " - " + comment.Date)
                    .SetBold()
                    .SetFontSize(9)
                    .SetMarginTop(8)
                    .SetMarginBottom(2);
                doc.Add(commentHeader);
                // Add comment text
                Paragraph commentText = new Paragraph(comment.Text)
                    .SetFontSize(9)
                    .SetMarginLeft(10)
                    .SetMarginBottom(4);
                doc.Add(commentText);
                // The comment type is shown in smaller, lighter text under the comment body.
                Paragraph commentType = new Paragraph("Type: " + comment.Type)
                    .SetFontSize(8)
                    .SetFontColor(ColorConstants.GRAY)
                    .SetMarginLeft(10)
                    .SetMarginBottom(2);
                doc.Add(commentType);
                // Add linked attachments if any
                if (comment.AttachedFiles.Count > 0)
                {
                    // File names are joined with ", ", e.g. "a.pdf, b.png".
                    Paragraph linkedAttachments = new Paragraph("Linked Attachments: " + string.Join(", ", comment.AttachedFiles))
                        .SetFontSize(8)
                        .SetFontColor(ColorConstants.DARK_GRAY)
                        .SetMarginLeft(10)
                        .SetMarginBottom(6);
                    doc.Add(linkedAttachments);
                }
            }
        }

        /// <summary>
        /// Add Attachments content
        /// </summary>
        private static void AddAttachments(iText.Layout.Document doc, List<TrimbleAttachmentInfo> attachments)
        {
            foreach (var attachment in attachments)
            {
                // The five pieces concatenate into a line such as "- plan.pdf (pdf)";
                // string.Concat treats a null FileName or FileType as empty.
                string[] attachmentLines = new string[5];
                attachmentLines[0] = "- ";
                attachmentLines[1] = attachment.FileName;
                attachmentLines[2] = " (";
                attachmentLines[3] = attachment.FileType;
                attachmentLines[4] = ")";
                Paragraph attachmentInfo = new Paragraph(string.Concat(attachmentLines))
                    .SetFontSize(9)
                    .SetMarginBottom(1);
                doc.Add(attachmentInfo);
                // Upload date and URL go on a second, smaller gray line beneath the file name.
                Paragraph attachmentDetails = new Paragraph("Uploaded: " + attachment.CreatedOn + " | " + attachment.Url)
                    .SetFontSize(8)
                    .SetFontColor(ColorConstants.GRAY)
                    .SetMarginBottom(6);
                doc.Add(attachmentDetails);
            }
        }

        /// <summary>
        /// Add Cost Impact content
        /// </summary>
        private static void AddCostImpact(iText.Layout.Document doc, TrimbleImpact impact)
        {
            // Define column widths properly - 2 columns: label and value
            float[] columnWidths = { 150f, 350f };
            // Same 30/70 label/value layout as the RFI details table, with three fixed rows.
            Table infoTable = new Table(UnitValue.CreatePercentArray(columnWidths)).UseAllAvailableWidth();
            infoTable.AddCell(MakeSimpleCell("Cost Impact:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.CostImpact, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            infoTable.AddCell(MakeSimpleCell("Cost Impact Reason:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.CostImpactReason, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            infoTable.AddCell(MakeSimpleCell("Notes:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.CostNotes, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            doc.Add(infoTable);
        }

        /// <summary>
        /// Add Schedule Impact content
        /// </summary>
        private static void AddScheduleImpact(iText.Layout.Document doc, TrimbleImpact impact)
        {
            // Define column widths properly - 2 columns: label and value
            float[] columnWidths = { 150f, 350f };
            // Same three-row label/value layout as the cost table, filled from the schedule
            // fields.
            Table infoTable = new Table(UnitValue.CreatePercentArray(columnWidths)).UseAllAvailableWidth();
            infoTable.AddCell(MakeSimpleCell("Schedule Impact:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.ScheduleImpact, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            infoTable.AddCell(MakeSimpleCell("Schedule Impact Reason:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.ScheduleImpactReason, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            infoTable.AddCell(MakeSimpleCell("Notes:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.ScheduleNotes, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            doc.Add(infoTable);
        }

        /// <summary>
        /// Add Other Impact content
        /// </summary>
        private static void AddOtherImpact(iText.Layout.Document doc, TrimbleImpact impact)
        {
            // Define column widths properly - 2 columns: label and value
            float[] columnWidths = { 150f, 350f };
            // Only two rows here, since the other-impact data has no reason field.
            Table infoTable = new Table(UnitValue.CreatePercentArray(columnWidths)).UseAllAvailableWidth();
            infoTable.AddCell(MakeSimpleCell("Other Impact:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.OtherImpact, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            infoTable.AddCell(MakeSimpleCell("Notes:", true, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: true));
            infoTable.AddCell(MakeSimpleCell(impact.OtherImpactNotes, false, ColorConstants.LIGHT_GRAY, 9, emphasizeOnLeft: false));
            doc.Add(infoTable);
        }

        /// <summary>
        /// Add a section divider/header
        /// </summary>
        private static void AddSection(iText.Layout.Document doc, string sectionTitle, float marginTop = 30f, float marginBottom = 0f)
        {
            // A blank or whitespace title still adds an empty paragraph, so the top margin (30 by
            // default) keeps the spacing before the divider.
            if (!string.IsNullOrWhiteSpace(sectionTitle))
            {
                doc.Add(new Paragraph(sectionTitle).SetBold().SetFontSize(10).SetMarginTop(marginTop).SetMarginBottom(marginBottom));
            }
            else
            {
                doc.Add(new Paragraph("").SetMarginTop(marginTop).SetMarginBottom(marginBottom));
            }
            // The divider is drawn whether or not a title was written.
            SeparatorLine(doc);
        }

        /// <summary>
        /// Add a separator line
        /// </summary>
        private static void SeparatorLine(iText.Layout.Document doc)
        {
            // A 0.1 pt dark gray solid line.
            SolidLine solidLine = new SolidLine(0.1f);
            solidLine.SetColor(ColorConstants.DARK_GRAY);
            LineSeparator shortLine = new LineSeparator(solidLine);
            doc.Add(shortLine);
        }

        /// <summary>
        /// Create a simple cell with content
        /// </summary>
        private static Cell MakeSimpleCell(string text, bool bold, iText.Kernel.Colors.Color borderColor, float fontSize = 12, bool emphasizeOnLeft = false)
        {
            // When emphasizeOnLeft is true the text is used verbatim; otherwise every colon in it
            // is followed by a line break.
            Paragraph paragraph = new Paragraph(emphasizeOnLeft ? text : FormatLabel(text))
                .SetFontSize(fontSize)
                .SetMarginTop(2)
                .SetMarginBottom(2);
            // Bold cells are gray and regular cells dark gray; borderColor affects only the bottom
            // border.
            if (bold) { paragraph.SetBold().SetFontColor(ColorConstants.GRAY); }
            else { paragraph.SetFontColor(ColorConstants.DARK_GRAY); }
            // Each call creates its own Helvetica font instance for this one cell.
            PdfFont font = PdfFontFactory.CreateFont(StandardFonts.HELVETICA);
            paragraph.SetFont(font);
            // All borders are removed and then a 1 pt bottom border is added, giving each row a
            // single underline.
            return new Cell().Add(paragraph).SetBorder(Border.NO_BORDER).SetBorderBottom(new SolidBorder(borderColor, 1));
        }

        /// <summary>
        /// Null, empty or whitespace text is returned unchanged; otherwise each colon gains a
        /// following newline, so "A:B:C" becomes "A:", "B:", "C" on three lines.
        /// </summary>
        private static string FormatLabel(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) { return text; }
            return text.Replace(":", ":\n");
        }

        public class HeaderFooterEventHandler : IEventHandler
        {
            public HeaderFooterEventHandler() { }

            public void HandleEvent(Event currentEvent)
            {
                // The cast assumes the handler only receives PdfDocumentEvent instances; any other
                // Event type throws InvalidCastException.
                PdfDocumentEvent docEvent = (PdfDocumentEvent)currentEvent;
                PdfDocument pdfDoc = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();
                PdfCanvas pdfCanvas = new PdfCanvas(page);
                Rectangle pageSize = page.GetPageSize();
                // The page number is the page's 1-based position in the document.
                int pageNumber = pdfDoc.GetPageNumber(page);

                // Header line and texts
                pdfCanvas.MoveTo(36, pageSize.GetTop() - 40);
                // The header rule runs from 36 pt inside the left edge to 36 pt inside the right
                // edge, 40 pt below the top; on a 595 pt wide page it spans x = 36 to 559.
                pdfCanvas.LineTo(pageSize.GetWidth() - 36, pageSize.GetTop() - 40);
                pdfCanvas.Stroke();
                Canvas headerCanvas = new Canvas(pdfCanvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                // Header text sits 30 pt below the top, 10 pt above the header rule, with the left
                // string left-aligned and the right string right-aligned at the margins.
                headerCanvas.ShowTextAligned(headerLeftText, 36, pageSize.GetTop() - 30, TextAlignment.LEFT);
                headerCanvas.ShowTextAligned(headerRightText, pageSize.GetWidth() - 36, pageSize.GetTop() - 30, TextAlignment.RIGHT);

                // Footer line and texts
                pdfCanvas.MoveTo(36, pageSize.GetBottom() + 40);
                // The footer rule mirrors the header, 40 pt above the page bottom.
                pdfCanvas.LineTo(pageSize.GetWidth() - 36, pageSize.GetBottom() + 40);
                pdfCanvas.Stroke();
                Canvas footerCanvas = new Canvas(pdfCanvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                string footerText = string.Concat("Contract: ", contractNumber, " | RFI: ", rfiProjectId);
                // The total is the document's page count at the moment the event fires.
                string pageText = string.Format("Page {0} of {1}", pageNumber, pdfDoc.GetNumberOfPages());
                // Footer text sits 25 pt above the bottom, 15 pt below the footer rule.
                footerCanvas.ShowTextAligned(footerText, 36, pageSize.GetBottom() + 25, TextAlignment.LEFT);
                footerCanvas.ShowTextAligned(pageText, pageSize.GetWidth() - 36, pageSize.GetBottom() + 25, TextAlignment.RIGHT);
                // Release is called once, after both the header and the footer have been drawn on
                // this canvas.
                pdfCanvas.Release();
            }
        }
    }
}
