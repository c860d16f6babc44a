// Stand-in for iText 7's kernel and io parts (iText.IO.*, iText.Kernel.*): writer, document, pages,
// fonts, colours, geometry and the page events, handed on to iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.IO;
using Sharp = iTextSharp.text;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.IO.Font.Constants
{
    public static class StandardFonts
    {
        public const string HELVETICA = "Helvetica";
    }
}

namespace iText.IO.Image
{
    public class ImageData
    {
        internal ImageData(Sharp.Image image)
        {
            Image = image;
        }

        internal Sharp.Image Image { get; }
    }

    public static class ImageDataFactory
    {
        public static ImageData Create(string filename) => new ImageData(Sharp.Image.GetInstance(filename));
    }
}

namespace iText.Kernel.Colors
{
    public class Color
    {
        internal Color(int red, int green, int blue)
        {
            Value = new Sharp.BaseColor(red, green, blue);
        }

        internal Sharp.BaseColor Value { get; }
    }

    public static class ColorConstants
    {
        public static readonly Color BLUE = new Color(0, 0, 255);
        public static readonly Color DARK_GRAY = new Color(64, 64, 64);
        public static readonly Color GRAY = new Color(128, 128, 128);
        public static readonly Color LIGHT_GRAY = new Color(192, 192, 192);
    }
}

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        internal PdfFont(SharpPdf.BaseFont baseFont)
        {
            BaseFont = baseFont;
        }

        internal SharpPdf.BaseFont BaseFont { get; }
    }

    public static class PdfFontFactory
    {
        public static PdfFont CreateFont(string fontProgram) =>
            new PdfFont(SharpPdf.BaseFont.CreateFont(fontProgram, SharpPdf.BaseFont.CP1252, SharpPdf.BaseFont.NOT_EMBEDDED));
    }
}

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        private readonly float x, y, width, height;

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float GetWidth() => width;
        public float GetHeight() => height;
        public float GetBottom() => y;
        public float GetTop() => y + height;
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize A4 = new PageSize(595, 842);

        public PageSize(float width, float height) : base(0, 0, width, height)
        {
        }
    }
}

namespace iText.Kernel.Pdf
{
    using iText.Kernel.Events;
    using iText.Kernel.Geom;

    public class PdfWriter : IDisposable
    {
        public PdfWriter(string filename)
        {
            Stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
        }

        internal Stream Stream { get; }

        public void Close() => Stream.Dispose();

        public void Dispose() => Close();
    }

    /// <summary>Holds the iTextSharp document and writer; the layout Document opens them on its first element.</summary>
    public class PdfDocument : IDisposable
    {
        private readonly List<IEventHandler> endPageHandlers = new List<IEventHandler>();
        private readonly PdfWriter writer;

        public PdfDocument(PdfWriter writer)
        {
            this.writer = writer;
            SharpDocument = new Sharp.Document(new Sharp.Rectangle(PageSize.A4.GetWidth(), PageSize.A4.GetHeight()), 36, 36, 36, 36);
            SharpWriter = SharpPdf.PdfWriter.GetInstance(SharpDocument, writer.Stream);
            SharpWriter.PageEvent = new PageEvents(this);
        }

        internal Sharp.Document SharpDocument { get; }
        internal SharpPdf.PdfWriter SharpWriter { get; }

        public PageSize GetDefaultPageSize() => PageSize.A4;

        public int GetNumberOfPages() => SharpWriter.PageNumber;

        public int GetPageNumber(PdfPage page) => page.Number;

        public void AddEventHandler(string type, IEventHandler handler)
        {
            if (type == PdfDocumentEvent.END_PAGE)
                endPageHandlers.Add(handler);
        }

        public void Close()
        {
            if (SharpDocument.IsOpen())
                SharpDocument.Close();
            writer.Close();
        }

        public void Dispose() => Close();

        private sealed class PageEvents : SharpPdf.PdfPageEventHelper
        {
            private readonly PdfDocument pdf;

            internal PageEvents(PdfDocument pdf)
            {
                this.pdf = pdf;
            }

            public override void OnEndPage(SharpPdf.PdfWriter writer, Sharp.Document document)
            {
                var page = new PdfPage(pdf, writer.PageNumber, new Rectangle(0, 0, document.PageSize.Width, document.PageSize.Height));
                foreach (var handler in pdf.endPageHandlers)
                    handler.HandleEvent(new PdfDocumentEvent(PdfDocumentEvent.END_PAGE, pdf, page));
            }
        }
    }

    public class PdfPage
    {
        private readonly Rectangle size;

        internal PdfPage(PdfDocument document, int number, Rectangle size)
        {
            Document = document;
            Number = number;
            this.size = size;
        }

        internal PdfDocument Document { get; }
        internal int Number { get; }

        public Rectangle GetPageSize() => size;
    }
}

namespace iText.Kernel.Events
{
    using iText.Kernel.Pdf;

    public abstract class Event
    {
        protected Event(string type)
        {
            Type = type;
        }

        internal string Type { get; }
    }

    public interface IEventHandler
    {
        void HandleEvent(Event currentEvent);
    }

    public class PdfDocumentEvent : Event
    {
        public const string END_PAGE = "EndPdfPage";
        private readonly PdfDocument document;
        private readonly PdfPage page;

        internal PdfDocumentEvent(string type, PdfDocument document, PdfPage page) : base(type)
        {
            this.document = document;
            this.page = page;
        }

        public PdfDocument GetDocument() => document;
        public PdfPage GetPage() => page;
    }
}

namespace iText.Kernel.Pdf.Action
{
    public class PdfAction
    {
        private PdfAction(string uri)
        {
            Uri = uri;
        }

        internal string Uri { get; }

        public static PdfAction CreateURI(string uri) => new PdfAction(uri);
    }
}

namespace iText.Kernel.Pdf.Annot
{
    public class PdfAnnotationBorder
    {
        public PdfAnnotationBorder(float hRadius, float vRadius, float width)
        {
            Width = width;
        }

        internal float Width { get; }
    }

    public class PdfLinkAnnotation
    {
        internal PdfAnnotationBorder Border { get; private set; }

        public PdfLinkAnnotation SetBorder(PdfAnnotationBorder border)
        {
            Border = border;
            return this;
        }
    }
}

namespace iText.Kernel.Pdf.Canvas.Draw
{
    using iText.Kernel.Colors;

    public interface ILineDrawer
    {
    }

    public class SolidLine : ILineDrawer
    {
        public SolidLine(float lineWidth)
        {
            LineWidth = lineWidth;
        }

        internal float LineWidth { get; }
        internal Color Color { get; private set; }

        public void SetColor(Color color) => Color = color;
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    /// <summary>Draws on the page's direct content.</summary>
    public class PdfCanvas
    {
        public PdfCanvas(PdfPage page)
        {
            Content = page.Document.SharpWriter.DirectContent;
        }

        internal SharpPdf.PdfContentByte Content { get; }

        public PdfCanvas MoveTo(double x, double y)
        {
            Content.MoveTo((float)x, (float)y);
            return this;
        }

        public PdfCanvas LineTo(double x, double y)
        {
            Content.LineTo((float)x, (float)y);
            return this;
        }

        public PdfCanvas Stroke()
        {
            Content.Stroke();
            return this;
        }

        public void Release()
        {
        }
    }
}

namespace iText.Kernel.Pdf.Xobject
{
    using iText.Kernel.Geom;

    /// <summary>A form XObject: content drawn once and shown on any page, an iTextSharp template made on first use.</summary>
    public class PdfFormXObject
    {
        private readonly Rectangle bBox;
        private SharpPdf.PdfTemplate template;

        public PdfFormXObject(Rectangle bBox)
        {
            this.bBox = bBox;
        }

        internal SharpPdf.PdfTemplate GetTemplate(SharpPdf.PdfContentByte content) =>
            template ?? (template = content.CreateTemplate(bBox.GetWidth(), bBox.GetHeight()));
    }
}

namespace iText.Licensing.Base.Info
{
    public class LicenseInfo
    {
        public DateTime GetExpireDate() => default;
    }
}

namespace iText.Licensing.Base
{
    using iText.Licensing.Base.Info;

    /// <summary>No licence key can be verified here: a key file is read and refused, so none is ever loaded.</summary>
    public static class LicenseKey
    {
        private static readonly List<LicenseInfo> loaded = new List<LicenseInfo>();

        public static void LoadLicenseFile(FileInfo licenseFile)
        {
            File.ReadAllBytes(licenseFile.FullName);
            throw new InvalidOperationException("The licence key can't be verified: refused.");
        }

        public static IList<LicenseInfo> GetLoadedLicensesInfo() => loaded.AsReadOnly();
    }
}
