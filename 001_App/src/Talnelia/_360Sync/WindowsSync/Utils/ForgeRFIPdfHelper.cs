/*
 * Builds a PDF report for one RFI record with iText. GenerateRFIPdf checks its inputs, copies the
 * RFI fields into section objects with "N/A" or "Unknown" fallbacks, then round-trips each section
 * through JSON so that its properties become label and value table rows. Header and footer text
 * come from static fields that GenerateRFIPdf fills before any page is written, and
 * HeaderFooterEventHandler reads them on each END_PAGE event. The page total is drawn into a
 * shared form XObject only after all content is added, so every footer's "Page N of" shows the
 * final count.
 */
using App;
using WelvaVia.Logging;
using iText.IO.Font.Constants;
using iText.Kernel.Colors;
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Action;
using iText.Kernel.Pdf.Annot;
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
using System.Text.RegularExpressions;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public class ForgeRFIPdfHelper
    {
        /// <summary>
        /// These static fields are shared by every call: GenerateRFIPdf overwrites them at the
        /// start of each run and the page event handler reads them while that run lays out pages,
        /// so they must be set before the PdfDocument gets its handler.
        /// </summary>
        private static List<User2> Users = new List<User2>();
        private static string RfiTitle = "";
        private static string ProjectName = "";
        private static User2 CreatedBy = new User2();
        private static string CreatedDate = "";
        private static User2 AssignedTo = new User2();
        /// <summary>
        /// A 20x20 point form XObject that each footer places as an image before it has any
        /// content; it is filled with the total page count once layout has finished, and because
        /// each page refers to the same object, all pages show that one number.
        /// </summary>
        private static PdfFormXObject TotalPagesPlaceholder;

        public static void GenerateRFIPdf(Issue5 rfisDetails, string filePath, List<User2> users, string projectName, Logger _log)
        {
            try
            {
                // The null and empty checks throw before the PdfWriter is created, so invalid
                // input leaves no output file; an empty project name only logs a warning and the
                // header's left text is then blank.
                if (rfisDetails == null)
                {
                    _log.Error("Failed to generate RFI PDF, RFIs details not found.");
                    throw new Exception("RFIs details not found.");
                }

                if (users == null)
                {
                    _log.Error("Failed to generate RFI PDF, Users object cannot be null.");
                    throw new Exception("Users object cannot be null.");
                }

                if (string.IsNullOrEmpty(filePath))
                {
                    _log.Error("Failed to generate RFI PDF, Output file path cannot be empty or null.");
                    throw new ArgumentException("Output file path cannot be empty or null.", "filePath");
                }

                if (string.IsNullOrEmpty(projectName))
                {
                    _log.Warn("Project name cannot be empty or null.");
                }

                // Save the additional values
                Users = users;
                // Example: CustomIdentifier "12" and Title "Door" give "#12 - Door"; string.Concat
                // treats a null part as empty, giving "# - Door" when both are null.
                RfiTitle = string.Concat("#", rfisDetails.CustomIdentifier, " - ", rfisDetails.Title);
                ProjectName = projectName;
                // The fallback user keeps the footer and the CreatedOn row from dereferencing null
                // when the creator id has no match in the users list.
                CreatedBy = GetUserOfId(rfisDetails.CreatedBy, Users) ?? new User2 { name = "Unknown", email = "Unknown" };
                // This pattern gives an abbreviated month, a two-digit day, a four-digit year and
                // a 12-hour time with AM/PM, formatted with the current culture.
                CreatedDate = rfisDetails.CreatedAt.ToString("MMM dd, yyyy hh:mm:ss tt");
                AssignedTo = GetUserOfId(rfisDetails.AssignedTo, Users) ?? new User2 { name = "Unknown", email = "Unknown" };

                // Every attachment of the RFI is listed (attachments carry no status). A null list
                // gives an empty section rather than an exception.
                List<CachedItem> activeReferences = (rfisDetails.Attachments ?? new List<CachedItem>()).ToList();

                RFIData rfiData = new RFIData();
                Sections sections = new Sections();

                RfiDetails details = new RfiDetails();
                details.Status = rfisDetails.Status ?? "N/A";
                // CreatedOn joins date, name and email, while Answered and ClosedOn below fall
                // back to the name alone, or "Unknown" when the id has no match.
                details.CreatedOn = string.Concat(rfisDetails.CreatedAt.ToString("MMM dd, yyyy hh:mm:ss tt"), " by ", CreatedBy.name, " (", CreatedBy.email, ")");
                details.UpdatedOn = rfisDetails.UpdatedAt.HasValue ? rfisDetails.UpdatedAt.Value.ToString("MMM dd, yyyy hh:mm:ss tt") : "N/A";
                details.Answered = rfisDetails.AnsweredAt.HasValue
                    ? string.Concat(rfisDetails.AnsweredAt.Value.ToString("MMM dd, yyyy hh:mm:ss tt"), " by ", GetUserOfId(rfisDetails.AnsweredBy, Users)?.name ?? "Unknown")
                    : "N/A";
                // BallInCourt is a one-item list, so after the JSON round trip it arrives as a
                // JArray and takes the join branch in the details loop.
                details.BallInCourt = new List<string> { AssignedTo.name };
                // The conditional yields null only when there is no due date, and the
                // null-coalescing then turns that into "N/A".
                details.DueDate = (rfisDetails.DueDate.HasValue ? rfisDetails.DueDate.Value.ToString("MMM dd, yyyy hh:mm:ss tt") : null) ?? "N/A";
                details.ClosedOn = rfisDetails.ClosedAt.HasValue
                    ? string.Concat(rfisDetails.ClosedAt.Value.ToString("MMM dd, yyyy hh:mm:ss tt"), " by ", GetUserOfId(rfisDetails.ClosedBy, Users)?.name ?? "Unknown")
                    : "N/A";
                sections.RfiDetails = details;

                Questions questions = new Questions();
                questions.Question = rfisDetails.Question ?? "N/A";
                questions.SuggestedAnswer = rfisDetails.SuggestedAnswer ?? "N/A";
                sections.Questions = questions;

                // OfficialResponse stays null when the RFI has no response, and that null later
                // makes the whole "Official Response" section, heading included, drop out.
                OfficialResponse officialResponse = null;
                if (rfisDetails.OfficialResponse != null)
                {
                    officialResponse = new OfficialResponse();
                    officialResponse.Response = rfisDetails.OfficialResponse;
                    officialResponse.RespondedAt = rfisDetails.RespondedAt.HasValue ? rfisDetails.RespondedAt.Value.ToString("MMM dd, yyyy hh:mm:ss tt") : "N/A";
                    // The responder line names the user who wrote the response, or "Unknown" when
                    // the responder id has no match.
                    User2 responder = GetUserOfId(rfisDetails.RespondedBy, Users) ?? new User2 { name = "Unknown", email = "Unknown" };
                    officialResponse.Responder = string.Concat("By ", responder.name, " (", responder.email, ")");
                }
                sections.OfficialResponse = officialResponse;
                // FileUrl is always null here, so every reference takes the plain gray-text branch
                // further down and no link annotation is created.
                sections.References = activeReferences.Select(item => new Reference { FileName = item.DisplayName, FileUrl = null }).ToList();

                Impact impact = new Impact();
                impact.CostImpact = rfisDetails.CostImpact ?? "N/A";
                impact.ScheduleImpact = rfisDetails.ScheduleImpact ?? "N/A";
                sections.Impact = impact;

                OtherCategory otherCategory = new OtherCategory();
                otherCategory.Priority = rfisDetails.Priority ?? "N/A";
                // Discipline and Category are joined with ", ", so ["A","B"] becomes "A, B" before
                // it reaches the table.
                otherCategory.Discipline = rfisDetails.Discipline != null ? string.Join(", ", rfisDetails.Discipline) : "N/A";
                otherCategory.Category = rfisDetails.Category != null ? string.Join(", ", rfisDetails.Category) : "N/A";
                otherCategory.Location = rfisDetails.Location != null ? rfisDetails.Location.ToString() : "N/A";
                // CoReviewers and DistributionList stay arrays, so in the "Others" loop they go
                // through the JArray branch, which joins with "," and no space; an empty
                // distribution list becomes an empty cell.
                otherCategory.CoReviewers = rfisDetails.CoReviewers != null ? rfisDetails.CoReviewers.ToArray() : new[] { "N/A" };
                otherCategory.Reference = rfisDetails.Reference ?? "N/A";
                otherCategory.DistributionList = (rfisDetails.DistributionList ?? new List<string>()).Select(userId =>
                {
                    User2 user = GetUserOfId(userId, Users);
                    if (user == null)
                    {
                        // Unmatched ids are logged one by one and shown as "Unknown", so the list
                        // keeps one entry per id.
                        _log.WarnFormat($"User with id '{userId}' not found while generating RFI PDF.");
                        return "Unknown";
                    }
                    return user.name;
                }).ToArray();
                sections.OtherCategory = otherCategory;
                rfiData.Sections = sections;

                PdfWriter writer = new PdfWriter(filePath);
                PdfDocument pdf = new PdfDocument(writer);
                PdfFont font = PdfFontFactory.CreateFont(StandardFonts.HELVETICA);
                // The placeholder must exist before the handler is registered, since the handler
                // places it on the first page it finishes.
                TotalPagesPlaceholder = new PdfFormXObject(new Rectangle(0, 0, 20, 20));
                // END_PAGE fires once for each page as layout finishes with it, including the last
                // page, which is finished when the document is closed.
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, new ForgeRFIPdfHelper.HeaderFooterEventHandler());
                Document document = new Document(pdf);
                document.SetFont(font);
                document.Add(new Paragraph("Request For Information Details").SetFontSize(18).SetMarginBottom(0));
                document.Add(new Paragraph(RfiTitle).SetFontSize(14).SetFontColor(ColorConstants.BLUE).SetMarginBottom(5));
                // An empty heading with margin 0 and bottom margin 10 draws only a rule under the
                // title.
                Heading(document, "", 0, 10);

                // The 1:3 percent array splits the width into a 25% label column and a 75% value
                // column.
                Table issueDetails = new Table(UnitValue.CreatePercentArray(new float[] { 1, 3 })).UseAllAvailableWidth();
                // Serializing a section and reading it back as Dictionary<string, object> turns
                // its properties into key/value pairs in declaration order: strings come back as
                // strings, lists as JArray and nulls as null.
                var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    Newtonsoft.Json.JsonConvert.SerializeObject(rfiData.Sections.RfiDetails)
                );
                foreach (var item in jObject)
                {
                    string key = item.Key;
                    // Labels are the property names such as "CreatedOn" and go through
                    // TrimMandatoryMark because skipTrim is false here.
                    issueDetails.AddCell(NewField(key, true, ColorConstants.LIGHT_GRAY, 10));
                    if (item.Value is JArray jArray)
                    {
                        string value = string.Join(",", jArray.ToObject<List<string>>());
                        issueDetails.AddCell(NewField(value, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                    else
                    {
                        // The null-conditional ToString lets a null value produce an empty cell
                        // instead of throwing.
                        string stringValue = item.Value?.ToString();
                        issueDetails.AddCell(NewField(stringValue, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                }
                document.Add(issueDetails);

                Heading(document, "Question");
                Table questionsTable = new Table(UnitValue.CreatePercentArray(new float[] { 1, 3 })).UseAllAvailableWidth();
                var questionValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    Newtonsoft.Json.JsonConvert.SerializeObject(rfiData.Sections.Questions)
                );
                foreach (var item in questionValues)
                {
                    string key = item.Key;
                    questionsTable.AddCell(NewField(key, true, ColorConstants.LIGHT_GRAY, 10));
                    if (item.Value is JArray jArray)
                    {
                        string value = string.Join(",", jArray.ToObject<List<string>>());
                        questionsTable.AddCell(NewField(value, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                    else
                    {
                        // A direct cast is enough here because the Questions values set above are
                        // non-null strings.
                        string stringValue = (string)item.Value;
                        questionsTable.AddCell(NewField(stringValue, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                }
                document.Add(questionsTable);

                if (rfiData.Sections.OfficialResponse != null)
                {
                    Heading(document, "Official Response");
                    // A single-column table: the Official Response section shows values only, with
                    // no label cells.
                    Table officialResponseTable = new Table(UnitValue.CreatePercentArray(new float[] { 1 })).UseAllAvailableWidth();
                    var officialResponses = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                        Newtonsoft.Json.JsonConvert.SerializeObject(rfiData.Sections.OfficialResponse)
                    );
                    foreach (var item in officialResponses)
                    {
                        string stringValue = (string)item.Value;
                        // The response text is set at 12 points and the RespondedAt and Responder
                        // lines at 9, so the answer stands out.
                        int fontSize = item.Key == "Response" ? 12 : 9;
                        officialResponseTable.AddCell(NewField(stringValue, false, ColorConstants.LIGHT_GRAY, fontSize, true));
                    }
                    document.Add(officialResponseTable);
                }

                Heading(document, "Referencing Components");
                // An RFI with no attachments gets the heading and rule with nothing below them.
                foreach (Reference reference in rfiData.Sections.References)
                {
                    if (!string.IsNullOrEmpty(reference.FileUrl))
                    {
                        Link link = new Link(reference.FileName, PdfAction.CreateURI(reference.FileUrl));
                        // A zero-width border keeps viewers from drawing a box around the link
                        // area.
                        link.GetLinkAnnotation().SetBorder(new PdfAnnotationBorder(0, 0, 0));
                        link.SetFontSize(10).SetFontColor(ColorConstants.BLUE).SetUnderline();
                        document.Add(new Paragraph().Add(link));
                    }
                    else
                    {
                        document.Add(new Paragraph(reference.FileName).SetFontSize(10).SetFontColor(ColorConstants.LIGHT_GRAY));
                    }
                }

                Heading(document, "Impacts");
                Table impactsTable = new Table(UnitValue.CreatePercentArray(new float[] { 1, 3 })).UseAllAvailableWidth();
                var impacts = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    Newtonsoft.Json.JsonConvert.SerializeObject(rfiData.Sections.Impact)
                );
                foreach (var item in impacts)
                {
                    string key = item.Key;
                    impactsTable.AddCell(NewField(key, true, ColorConstants.LIGHT_GRAY, 10));
                    if (item.Value is JArray jArray)
                    {
                        string value = string.Join(",", jArray.ToObject<List<string>>());
                        impactsTable.AddCell(NewField(value, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                    else
                    {
                        string stringValue = (string)item.Value;
                        impactsTable.AddCell(NewField(stringValue, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                }
                document.Add(impactsTable);

                Heading(document, "Others");
                Table othersTable = new Table(UnitValue.CreatePercentArray(new float[] { 1, 3 })).UseAllAvailableWidth();
                var others = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    Newtonsoft.Json.JsonConvert.SerializeObject(rfiData.Sections.OtherCategory)
                );
                foreach (var item in others)
                {
                    string key = item.Key;
                    othersTable.AddCell(NewField(key, true, ColorConstants.LIGHT_GRAY, 10));
                    if (item.Value is JArray jArray)
                    {
                        string value = string.Join(",", jArray.ToObject<List<string>>());
                        othersTable.AddCell(NewField(value, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                    else
                    {
                        string stringValue = (string)item.Value;
                        othersTable.AddCell(NewField(stringValue, false, ColorConstants.LIGHT_GRAY, 10, true));
                    }
                }
                document.Add(othersTable);

                // All pages exist by now, so GetNumberOfPages is the final total; it is drawn at x
                // 2, y 0 inside the placeholder and so shows on every footer at once.
                Canvas totalPagesCanvas = new Canvas(TotalPagesPlaceholder, pdf).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                totalPagesCanvas.ShowTextAligned(pdf.GetNumberOfPages().ToString(), 2, 0, TextAlignment.LEFT);
                totalPagesCanvas.Close();

                // Closing the Document lays out the last page, which fires END_PAGE for it while
                // the placeholder is already filled.
                document.Close();
                pdf.Close();
                writer.Close();
            }
            catch (Exception ex)
            {
                // Every failure is logged and rethrown with its stack trace kept; only a
                // NullReferenceException also logs the stack trace and the RFI's identifying
                // fields, using null-conditional access because rfisDetails itself may be the
                // null.
                _log.Error($"Error in GenerateRFIPdf. Message: {ex.Message}");
                if (ex is NullReferenceException)
                {
                    _log.Error($"Error in GenerateRFIPdf. Stack Trace: {ex.StackTrace}");
                    _log.Error($"Error in GenerateRFIPdf. Value of rfisDetails.Id: {rfisDetails?.Id}, Title: {rfisDetails?.Title}, CustomIdentifier: {rfisDetails?.CustomIdentifier}");
                }
                throw;
            }
        }

        /// <summary>
        /// Returns the first user whose id equals userId exactly, or null when the list is null or
        /// nothing matches; callers supply their own "Unknown" fallbacks.
        /// </summary>
        private static User2 GetUserOfId(string userId, List<User2> users)
        {
            if (users == null)
            {
                return null;
            }
            return users.Where(user => user.id == userId).FirstOrDefault();
        }

        /// <summary>
        /// Draws a 1-point dark gray rule across the full text width under each heading.
        /// </summary>
        private static void AddHR(Document document)
        {
            SolidLine line = new SolidLine(1f);
            line.SetColor(ColorConstants.DARK_GRAY);
            LineSeparator partitionLine = new LineSeparator(line);

            document.Add(partitionLine);
        }

        /// <summary>
        /// SetMargin sets all four sides to margin and SetMarginBottom then replaces the bottom, so
        /// by default a heading has 30 points above it and the rule sits right under the text.
        /// </summary>
        private static void Heading(Document document, string text = "", float margin = 30, float bottomMargin = 0)
        {
            document.Add(new Paragraph(text).SetBold().SetFontSize(16).SetMargin(margin).SetMarginBottom(bottomMargin));
            AddHR(document);
        }

        /// <summary>
        /// Strips one trailing asterisk and any whitespace before it: "Status *" becomes "Status",
        /// "a**" becomes "a*", and null or empty input is returned as is.
        /// </summary>
        private static string TrimMandatoryMark(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return Regex.Replace(text, @"\s*\*$", "");
        }

        /// <summary>
        /// Values pass skipTrim true so that only labels lose a trailing asterisk; header cells are
        /// bold gray and value cells dark gray, with no border and the background at 70% opacity.
        /// </summary>
        private static Cell NewField(string field, bool isHeader, Color backgroundColor, float fontSize = 12f, bool skipTrim = false)
        {
            Paragraph textParaHeading = new Paragraph(skipTrim ? field : TrimMandatoryMark(field)).SetFontSize(fontSize).SetMargin(0).SetMarginBottom(2);
            if (isHeader)
            {
                textParaHeading.SetBold().SetFontColor(ColorConstants.GRAY);
            }
            else
            {
                textParaHeading.SetFontColor(ColorConstants.DARK_GRAY);
            }
            PdfFont fontTextHeading = PdfFontFactory.CreateFont(StandardFonts.HELVETICA);
            textParaHeading.SetFont(fontTextHeading);

            return new Cell().Add(textParaHeading).SetBorder(Border.NO_BORDER).SetBackgroundColor(backgroundColor, 0.7f);
        }

        /// <summary>
        /// Draws the header and footer for each page from the static fields that GenerateRFIPdf
        /// sets.
        /// </summary>
        public class HeaderFooterEventHandler : IEventHandler
        {
            public void HandleEvent(Event currentEvent)
            {
                PdfDocumentEvent docEvent = (PdfDocumentEvent)currentEvent;
                PdfDocument pdfDoc = docEvent.GetDocument();
                PdfPage page = docEvent.GetPage();
                // The PdfCanvas writes to the page's content, so the rules and text appear
                // together with the body content already laid out.
                PdfCanvas canvas = new PdfCanvas(page);
                Rectangle pageSize = page.GetPageSize();

                string leftHeader = ForgeRFIPdfHelper.ProjectName;
                string rightHeader = ForgeRFIPdfHelper.RfiTitle;
                int pageNumber = pdfDoc.GetPageNumber(page);

                // The header rule runs 40 points below the top edge and 40 points in from each
                // side, and the header text sits 5 points above it.
                canvas.MoveTo(40, pageSize.GetTop() - 40);
                canvas.LineTo(pageSize.GetWidth() - 40, pageSize.GetTop() - 40);
                canvas.Stroke();

                Canvas headerDate = new Canvas(canvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                headerDate.ShowTextAligned(leftHeader, 40, pageSize.GetTop() - 35, TextAlignment.LEFT);
                headerDate.ShowTextAligned(rightHeader, pageSize.GetWidth() - 40, pageSize.GetTop() - 35, TextAlignment.RIGHT);

                string footerText = string.Concat("Created by ", ForgeRFIPdfHelper.CreatedBy.name, " on ", ForgeRFIPdfHelper.CreatedDate);
                // The total page count is drawn into a shared placeholder that is filled once all
                // content has been added, so every page shows the final total.
                string footerTextToDisplay = string.Format("Page {0} of", pageNumber);

                // The footer rule is 20 points above the bottom edge, and the footer text sits 10
                // points below it.
                canvas.MoveTo(40, pageSize.GetBottom() + 20);
                canvas.LineTo(pageSize.GetWidth() - 40, pageSize.GetBottom() + 20);
                canvas.Stroke();

                Canvas footerDate = new Canvas(canvas, pageSize).SetFontSize(8).SetFontColor(ColorConstants.GRAY);
                footerDate.ShowTextAligned(footerText, 40, pageSize.GetBottom() + 10, TextAlignment.LEFT);
                footerDate.ShowTextAligned(footerTextToDisplay, pageSize.GetWidth() - 60, pageSize.GetBottom() + 10, TextAlignment.RIGHT);
                footerDate.Add(new Image(ForgeRFIPdfHelper.TotalPagesPlaceholder).SetFixedPosition(pageSize.GetWidth() - 60, pageSize.GetBottom() + 10));

                // Release frees the canvas for this page once both the header and the footer are
                // drawn.
                canvas.Release();
            }
        }
    }
}
