/*
 * Draws a running header and footer on each page of an iTextSharp PDF and completes a "Page N of
 * total" counter once the page count is known. OnOpenDocument creates a font and an empty
 * template. Each OnEndPage then draws the header texts, two rule lines, the footer text, the "Page
 * N of " text and a reference to that one shared template. OnCloseDocument writes a number into
 * the template, so every page displays that same value.
 */
using Talnelia._360Sync.WindowsSync.Constants;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    public class PageEventsHelper : PdfPageEventHelper
    {
        /// <summary>
        /// Left header text from the constructor, drawn as plain text.
        /// </summary>
        private string windowsSyncLogo;
        private string activeTalneliaLogo;
        private string footerLine;
        /// <summary>
        /// One template shared by all pages; its content is written only in OnCloseDocument.
        /// </summary>
        private PdfTemplate numPageTemplate;
        /// <summary>
        /// Used for the page-counter text and the template; set in OnOpenDocument, so the other two
        /// handlers rely on that having run first.
        /// </summary>
        private BaseFont baseFontNormal;

        public PageEventsHelper(string leftHeaderText, string rightHeaderText, string footerText)
        {
            this.windowsSyncLogo = leftHeaderText;
            this.activeTalneliaLogo = rightHeaderText;
            this.footerLine = footerText;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            this.baseFontNormal = BaseFont.CreateFont(BaseFont.TIMES_ROMAN, BaseFont.CP1252, true);
            this.numPageTemplate = writer.DirectContent.CreateTemplate(PDFConstants.NumPageTemplateWidth, PDFConstants.NumPageTemplateHeight);
        }

        public override void OnEndPage(PdfWriter writer, Document document)
        {
            PdfContentByte pdfContentByte = writer.DirectContent;

            ColumnText.ShowTextAligned(pdfContentByte, Element.ALIGN_LEFT,
                new Phrase(this.windowsSyncLogo, new Font(Font.TIMES_ROMAN, 10, Font.NORMAL)),
                PDFConstants.LeftMarginHeaderFooter, document.PageSize.Height - PDFConstants.TopMarginHeaderFooter, 0);

            ColumnText.ShowTextAligned(pdfContentByte, Element.ALIGN_RIGHT,
                new Phrase(this.activeTalneliaLogo, new Font(Font.TIMES_ROMAN, 10, Font.NORMAL)),
                document.PageSize.Width - PDFConstants.RightMarginHeaderFooter, document.PageSize.Height - PDFConstants.TopMarginHeaderFooter, 0);

            // Rule line under the header, drawn from the left header margin to the right margin.
            pdfContentByte.MoveTo(PDFConstants.LeftMarginHeaderFooter, document.PageSize.Height - PDFConstants.TopMarginHeaderLine);
            pdfContentByte.LineTo(document.PageSize.Width - PDFConstants.RightMarginHeaderFooter, document.PageSize.Height - PDFConstants.TopMarginHeaderLine);
            pdfContentByte.Stroke();

            ColumnText.ShowTextAligned(pdfContentByte, Element.ALIGN_LEFT,
                new Phrase(this.footerLine, new Font(Font.TIMES_ROMAN, 10, Font.NORMAL)),
                PDFConstants.LeftMarginReportTable,
                PDFConstants.BottomMargin / PDFConstants.PageNumberBottomDivisor,
                PDFConstants.ZeroRotation);

            // writer.PageNumber here is the page being finished; the total is supplied later by
            // the template.
            string pageTotal = "Page " + writer.PageNumber + " of ";

            pdfContentByte.BeginText();
            pdfContentByte.SetFontAndSize(this.baseFontNormal, PDFConstants.FontSize10);
            pdfContentByte.SetTextMatrix(document.PageSize.Width - PDFConstants.TextMatrixX, PDFConstants.TextMatrixY);
            pdfContentByte.ShowText(pageTotal);
            pdfContentByte.EndText();

            // Placed beside the "Page N of " text; the template is still blank at this point and
            // is filled in when the document closes.
            pdfContentByte.AddTemplate(this.numPageTemplate, document.PageSize.Width - PDFConstants.NumPageTemplateRightOffset, PDFConstants.NumPageTemplateY);

            // Bottom rule at the fixed GetBottom height, shortened on the right by
            // RightMarginPageNum.
            pdfContentByte.MoveTo(PDFConstants.LeftMarginHeaderFooter, PDFConstants.GetBottom);
            pdfContentByte.LineTo(document.PageSize.Width - PDFConstants.RightMarginPageNum, PDFConstants.GetBottom);
            pdfContentByte.Stroke();
        }

        public override void OnCloseDocument(PdfWriter writer, Document document)
        {
            this.numPageTemplate.BeginText();
            this.numPageTemplate.SetFontAndSize(this.baseFontNormal, PDFConstants.FontSize10);
            // Reads the writer's page number at close time, the value then shown on every page.
            string pageNum = writer.PageNumber.ToString();
            this.numPageTemplate.ShowText(pageNum);
            this.numPageTemplate.EndText();
        }
    }
}
