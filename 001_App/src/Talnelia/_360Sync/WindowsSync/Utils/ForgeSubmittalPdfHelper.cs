/*
 * Builds a one-submittal PDF report with iText. GenerateSubmittalPdf checks its inputs, looks up
 * the manager, subcontractor and watcher emails in a user list, and flattens the submittal into a
 * SubmittalDetails object. That object is round-tripped through JSON so each property becomes a
 * row of a two-column key/value table. A nested END_PAGE handler draws the header and footer from
 * static fields that GenerateSubmittalPdf fills in, so those fields must be set before any page is
 * finished. The footer's total page count is a shared form XObject that is written after all
 * content is added and before the document closes.
 */
using iText.Kernel.Colors;
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using WelvaVia.Logging;
using Talnelia._360Sync.WindowsSync.Services;
namespace Talnelia._360Sync.WindowsSync.Utils
{
    public class ForgeSubmittalPdfHelper
    {
        #region Private Member
        /// <summary>
        /// Runs once when the class is first used, but GenerateSubmittalPdf replaces this list with
        /// its own users argument on every call.
        /// </summary>
        private static List<User2> users = StorageServiceDataverse.GetTranslatedUsers();
        private static string documentTitle="";
        private static string currentActiveProjectName = "";
        /// <summary>
        /// Placeholder until GenerateSubmittalPdf assigns the resolved assignee; the footer handler
        /// reads its name.
        /// </summary>
        private static User2 assignee = new User2();
        private static string submittalDateStr = "";
        private static User2 createdByUser = new User2();
        private static User2 submitterUser = new User2();
        /// <summary>
        /// One form XObject shared by every page footer, so the text written into it later appears
        /// on all pages.
        /// </summary>
        private static PdfFormXObject totalPagesPlaceholder;
        #endregion

        public static void GenerateSubmittalPdf(Submittal2 submittalsDetails, string filePath, List<User2> users, string projectName, Logger _log)
        {
            try
            {
                if (submittalsDetails == null)
                {
                    _log.LogError($"[GenerateSubmittalPdf] Param: submittalsDetails is null");
                    throw new ArgumentNullException($"[GenerateSubmittalPdf] Param: submittalsDetails");
                }
                if (users == null)
                {
                    _log.LogError($"[GenerateSubmittalPdf] Param: users is null");
                    throw new ArgumentNullException($"[GenerateSubmittalPdf] Param: users");
                }
                if (String.IsNullOrWhiteSpace(filePath))
                {
                    _log.LogError($"[GenerateSubmittalPdf] filePath is null or empty");
                    throw new ArgumentException($"[GenerateSubmittalPdf] filePath is null or empty", nameof(filePath));

                }
                // A blank project name is only logged; generation continues and the header shows
                // whatever value was passed.
                if (String.IsNullOrWhiteSpace(projectName))
                {
                    _log.LogError($"[GenerateSubmittalPdf] Param: projectName is null or empty");
                }

                // Replaces the static list so every later GetUserByEmail call in this run searches
                // the caller's users.
                ForgeSubmittalPdfHelper.users = users;
                documentTitle = $"Submittal Item: {submittalsDetails.Identifier} - {submittalsDetails.Title}";
                currentActiveProjectName = projectName;

                // The assignee comes from the Manager email; with no match it falls back to a user
                // with empty first and last names, so the footer still has an object to read.
                var assigneeUser = GetUserByEmail(submittalsDetails.Manager, ForgeSubmittalPdfHelper.users);
                if (assigneeUser == null)
                {
                    assigneeUser = new User2();
                    assigneeUser.firstName = "";
                    assigneeUser.lastName = "";
                }
                assignee = assigneeUser;
                
                var submittalDate = submittalsDetails.CreatedAt;
                submittalDateStr = submittalDate.ToString("dd MMM yyyy");
                // A missing Subcontractor yields a null lookup and an empty PreparedBy.
                createdByUser = GetUserByEmail(submittalsDetails.Subcontractor, ForgeSubmittalPdfHelper.users);
                // Uses the same Subcontractor lookup as createdByUser, so PreparedBy and
                // SubmittedBy always show the same name.
                submitterUser = GetUserByEmail(submittalsDetails.Subcontractor, ForgeSubmittalPdfHelper.users);
                var submittalsData = new SubmittalData();

                var pdfSections = new PdfSections();
                var submittalDetails = new SubmittalDetails();
                submittalDetails.ID = submittalsDetails.Id;
                submittalDetails.Description = submittalsDetails.Description ?? "";

                // Joined into "<date> Assignee: <name> (<company>)"; string.Concat turns null
                // parts into empty text rather than failing.
                string[] SubmittalItem = new string[6];
                SubmittalItem[0] = submittalDate.ToString("dd MMM yyyy");
                SubmittalItem[1] = " Assignee: ";
                SubmittalItem[2] = assignee.name;
                SubmittalItem[3] = " (";
                SubmittalItem[4] = assignee.CompanyName;
                SubmittalItem[5] = ")";
                submittalDetails.SubmittalItem = string.Concat(SubmittalItem);
                var sub = new List<string>();
                sub.Add(createdByUser?.name ?? "");
                // Stored as a one-item list; the table loop later joins list values with no
                // separator, so this prints as the single name.
                submittalDetails.PreparedBy = sub;
                submittalDetails.SubmittedBy = submitterUser?.name ?? "";
                if (submittalsDetails.Watchers == null ||  !submittalsDetails.Watchers.Any())
                {
                    submittalDetails.Watchers = "";
                }
                else
                {
                    // Each watcher Id is matched against user emails. An unknown watcher
                    // contributes an empty entry: two watchers where only "A" resolves gives "A,
                    // ".
                    submittalDetails.Watchers = string.Join(", ",
                        submittalsDetails.Watchers.Select(watcher =>
                        {
                            var watcherUser = GetUserByEmail(watcher.Id, ForgeSubmittalPdfHelper.users);
                            if (watcherUser == null)
                            {
                                _log.Warn($"[GenerateSubmittalPdf] user {watcher.Id} not found");
                                return "";
                            }
                            return watcherUser.name;
                        }).ToList());
                }
                
                // Prefix and revision are joined with no space, e.g. prefix "R" and revision 2
                // give "R2".
                submittalDetails.Revision = string.Concat(submittalsDetails.RevisionPrefix, submittalsDetails.Revision);
                submittalDetails.Type = submittalsDetails.Type;
                submittalDetails.Status = submittalsDetails.Status;
                // Only the Value of the last custom field is shown; an empty list gives "".
                submittalDetails.CustomFields = submittalsDetails.CustomFields.LastOrDefault()?.Value ?? "";
                submittalDetails.Links = submittalsDetails.Link;
                submittalDetails.DueDate = HandleDate(submittalsDetails);

                pdfSections.SubmittalDetails = submittalDetails;
                submittalsData.PdfSections = pdfSections;
                SubmittalData submittal = submittalsData;


                // Create or open a new PDF file
                PdfWriter writer = new PdfWriter(filePath);

                PdfDocument pdfDoc = new PdfDocument(writer);
                PdfFont boldFont = PdfFontFactory.CreateFont("Helvetica-Bold");
                totalPagesPlaceholder = new PdfFormXObject(new Rectangle(0, 0, 20, 20));
                // Registered before any content is added, so the handler runs for every page,
                // including the first.
                pdfDoc.AddEventHandler(PdfDocumentEvent.END_PAGE, new HeaderFooterEventHandler());

                Document document = new Document(pdfDoc);
                document.SetFont(boldFont);

                document.Add(new Paragraph("Generated by 360Sync")
                    .SetFontSize(10)
                    .SetMarginBottom(5));
                document.Add(new Paragraph(documentTitle)
                    .SetFontSize(14)
                    .SetFontColor(ColorConstants.BLUE)
                    .SetMarginBottom(10));
                // Despite the name, this puts an empty bold paragraph and a separator rule
                // directly under the title, not at the page bottom.
                AddTextFooter(document, "", 30f, 0f);

                Table table = new Table(UnitValue.CreatePercentArray(new float[] { 30, 70 })).UseAllAvailableWidth();

                // Serializing SubmittalDetails and reading it back as a dictionary gives one entry
                // per serialized property, in serialization order. Lists come back as JArray and
                // scalars as JTokens, which is why the value is handled in three ways.
                foreach (var section in JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(submittal.PdfSections.SubmittalDetails)))
                {
                    JArray valuesArray = section.Value as JArray;
                    string values;
                    if (valuesArray != null)
                    {
                        // List items are concatenated with no separator, e.g. ["A","B"] becomes
                        // "AB".
                        values = string.Join("", valuesArray.ToObject<List<string>>());
                    }
                    else if (section.Value != null)
                    {
                        values = section.Value.ToString();
                    }
                    else
                    {
                        values = "";
                    }
                    // Key cells are bold gray and value cells dark gray; both use a light-gray
                    // bottom rule.
                    table.AddCell(CreateCell(section.Key, true, ColorConstants.LIGHT_GRAY, 10));
                    table.AddCell(CreateCell(values, false, ColorConstants.LIGHT_GRAY, 10));
                }
                document.Add(table);

                // GetNumberOfPages now counts every page the table produced, so writing it into
                // the placeholder gives the final total. The text starts 2 units in from the left
                // of the 20-by-20 box, at its bottom edge.
                Canvas totalPagesCanvas = new Canvas(totalPagesPlaceholder, pdfDoc).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                totalPagesCanvas.ShowTextAligned(pdfDoc.GetNumberOfPages().ToString(), 2, 0, TextAlignment.LEFT);
                totalPagesCanvas.Close();
                
                document.Close();
                pdfDoc.Close();
                // Writer is automatically closed by PdfDocument
                writer.Close();
            }
            catch (Exception ex)
            {
                // The whole exception is serialized into the log; NullReferenceException also logs
                // its stack trace on its own line before the bare throw rethrows it with its
                // original stack.
                _log.LogError($"[GenerateSubmittalPdf] error: {JsonConvert.SerializeObject(ex)}");
                if (ex is NullReferenceException)
                {
                    _log.LogError($"[GenerateSubmittalPdf] error: {ex.StackTrace}");
                }
                throw;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on email that returns the first hit or null. A null email
        /// matches the first user whose email is also null.
        /// </summary>
        private static User2 GetUserByEmail(string email, List<User2> users)
        {
            var match = users
                .Where(u => string.Equals(u.email, email))
                .FirstOrDefault();
            return match;
        }

        /// <summary>
        /// Adds a full-width 1-point dark-gray solid rule to the document flow at the current
        /// position.
        /// </summary>
        private static void AddFooterSeparator(Document document)
        {
            var separator = new iText.Kernel.Pdf.Canvas.Draw.SolidLine(1f);
            separator.SetColor(ColorConstants.DARK_GRAY);
            LineSeparator ls = new LineSeparator(separator);
            document.Add(ls);
        }

        /// <summary>
        /// Adds a 7-point bold paragraph, indented by horizontalPadding and followed by
        /// verticalPadding of bottom margin, then a separator rule under it.
        /// </summary>
        private static void AddTextFooter(Document document, string text = "", float horizontalPadding = 30f, float verticalPadding = 0f)
        {
            document.Add(new Paragraph(text)
                .SetBold()
                .SetFontSize(7)
                .SetPaddingLeft(horizontalPadding)
                .SetMarginBottom(verticalPadding));
            AddFooterSeparator(document);
        }

        private static Cell CreateCell(string text, bool isKeyCell, Color borderColor, float cellFont = 12)
        {
            // The paragraph setters change this same instance, so the color and bold set in the
            // branches below carry through to the returned cell.
            Paragraph paragraph = new Paragraph(text).SetFontSize(cellFont).SetMarginBottom(2);
            if (isKeyCell)
            {
                Paragraph gray = paragraph.SetBold().SetFontColor(ColorConstants.GRAY);
            }
            else
            {
                Paragraph dark_grey = paragraph.SetFontColor(ColorConstants.DARK_GRAY);
            }
            // Register the font
            PdfFont boldFont = PdfFontFactory.CreateFont("Helvetica-Bold");
            paragraph.SetFont(boldFont);
            // Only a 0.5-point bottom border is drawn, so the rows are split by thin rules with no
            // boxes.
            return new Cell().Add(paragraph).SetBorder(Border.NO_BORDER).SetBorderBottom(new SolidBorder(borderColor, 0.5f));
        }
        /// <summary>
        /// Builds "&lt;due&gt; to &lt;lead time&gt; &lt;responded&gt;". With no due date, lead time
        /// 1500 and no response, it gives "None to 1,500 " with a trailing space.
        /// </summary>
        private static string HandleDate(Submittal2 submittalsDetails)
        {
            // A null submittal gives an empty DueDate row rather than an exception.
            if (submittalsDetails == null)
            {
                return "";
            }
            // A missing due date prints "None", while a missing response date leaves the trailing
            // part empty.
            var submittalDate = submittalsDetails.DueDate?.ToString("dd MMM yyyy") ?? "None";
            var returnedAt = submittalsDetails.RespondedAt?.ToString("dd MMM yyyy") ?? "";
            string leadTimeFormatted;

            // LeadTime is shown with thousands separators when it is set, e.g. 1500 becomes
            // "1,500" under an English culture; a missing one prints "None".
            if (submittalsDetails.LeadTime is long leadTime)
            {
                leadTimeFormatted = leadTime.ToString("N0");
            }
            else
            {
                leadTimeFormatted = "None";
            }

            var values = new[]
            {
                submittalDate,
                " to ",
                leadTimeFormatted,
                " ",
                returnedAt
            };
            return string.Concat(values);
        }

        /// <summary>
        /// Runs on iText's END_PAGE event for each page. Because it has no state of its own, it
        /// takes the project name, title, assignee and date from the outer class's static fields.
        /// </summary>
        public class HeaderFooterEventHandler : IEventHandler
        {
            public void HandleEvent(Event currentEvent)
            {
                PdfDocumentEvent docEvent = (PdfDocumentEvent)currentEvent;
                PdfDocument pdfDoc = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();

                PdfCanvas pdfCanvas = new PdfCanvas(page);
                Rectangle pageSize = page.GetPageSize();

                string formName = currentActiveProjectName;
                string subTitleLine = documentTitle;
                // The 1-based position of this page, used in the "Page N of" text.
                int pageNum = pdfDoc.GetPageNumber(page);

                // Header rule 30 units below the top edge, inset 40 units from each side; the
                // header text sits 5 units above it.
                pdfCanvas.MoveTo(40, pageSize.GetTop() - 30);
                pdfCanvas.LineTo(pageSize.GetWidth() - 40, pageSize.GetTop() - 30);
                pdfCanvas.Stroke();

                Canvas headerCanvas = new Canvas(pdfCanvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                headerCanvas.ShowTextAligned(formName, 40, pageSize.GetTop() - 25, TextAlignment.LEFT);
                headerCanvas.ShowTextAligned(subTitleLine, pageSize.GetWidth() - 40, pageSize.GetTop() - 25, TextAlignment.RIGHT);

                // The date shown is the submittal's creation date, set by GenerateSubmittalPdf,
                // not the time of printing.
                string footerTextLine = string.Concat("Printed by ", assignee.name, " on ", submittalDateStr);
                // The total page count is drawn into a shared placeholder that is filled once all
                // content has been added, so every page shows the final total.
                string footerPageStr = string.Format("Page {0} of", pageNum);

                // Footer rule 30 units above the bottom edge, matching the header's 40-unit side
                // insets; the footer text sits 10 units below it.
                pdfCanvas.MoveTo(40, pageSize.GetBottom() + 30);
                pdfCanvas.LineTo(pageSize.GetWidth() - 40, pageSize.GetBottom() + 30);
                pdfCanvas.Stroke();

                Canvas footerCanvas = new Canvas(pdfCanvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                footerCanvas.ShowTextAligned(footerTextLine, 40, pageSize.GetBottom() + 20, TextAlignment.LEFT);
                // "Page N of" is right-aligned so it ends at width minus 60, and the placeholder
                // image is placed starting at that same x. The total therefore follows the text
                // directly.
                footerCanvas.ShowTextAligned(footerPageStr, pageSize.GetWidth() - 60, pageSize.GetBottom() + 20, TextAlignment.RIGHT);
                footerCanvas.Add(new Image(totalPagesPlaceholder).SetFixedPosition(pageSize.GetWidth() - 60, pageSize.GetBottom() + 20));
                // Releases the page canvas after both header and footer have been drawn on it.
                pdfCanvas.Release();
            }
        }
    }
}
