// Stand-in for iText 7's layout part (iText.Layout.*): documents, canvases, paragraphs, tables,
// cells, links, images and borders. Each element keeps its properties and is turned into the
// matching iTextSharp.LGPLv2.Core element when it is added; a container's font, size, colour and
// weight pass on to the elements inside it.
using System.Collections.Generic;
using System.Linq;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Action;
using iText.Kernel.Pdf.Annot;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Kernel.Pdf.Xobject;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Sharp = iTextSharp.text;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.Layout.Properties
{
    public enum HorizontalAlignment { CENTER }

    public enum TextAlignment { LEFT, RIGHT }

    public class UnitValue
    {
        private UnitValue(float value)
        {
            Value = value;
        }

        internal float Value { get; }

        public static UnitValue[] CreatePercentArray(float[] columnWidths) =>
            columnWidths.Select(width => new UnitValue(width)).ToArray();
    }
}

namespace iText.Layout.Borders
{
    public class Border
    {
        public static readonly Border NO_BORDER = new Border(null, 0);

        protected Border(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        internal Color Color { get; }
        internal float Width { get; }
    }

    public class SolidBorder : Border
    {
        public SolidBorder(Color color, float width) : base(color, width)
        {
        }
    }
}

namespace iText.Layout
{
    /// <summary>Font settings in force for an element: its own, else its container's.</summary>
    internal sealed class Style
    {
        internal PdfFont Font;
        internal float Size = 12;
        internal Color Color;
        internal bool Bold;
        internal bool Underline;

        internal Sharp.Font ToFont()
        {
            var baseFont = (Font ?? PdfFontFactory.CreateFont(iText.IO.Font.Constants.StandardFonts.HELVETICA)).BaseFont;
            int style = (Bold ? Sharp.Font.BOLD : 0) | (Underline ? Sharp.Font.UNDERLINE : 0);
            return new Sharp.Font(baseFont, Size, style, Color?.Value ?? Sharp.BaseColor.Black);
        }
    }

    public class Document : System.IDisposable
    {
        private readonly PdfDocument pdf;
        private PdfFont font;

        public Document(PdfDocument pdfDoc)
        {
            pdf = pdfDoc;
        }

        public float GetLeftMargin() => pdf.SharpDocument.LeftMargin;
        public float GetRightMargin() => pdf.SharpDocument.RightMargin;
        public float GetTopMargin() => pdf.SharpDocument.TopMargin;
        public float GetBottomMargin() => pdf.SharpDocument.BottomMargin;

        public Document SetFont(PdfFont pdfFont)
        {
            font = pdfFont;
            return this;
        }

        public Document Add(IBlockElement element) => AddElement((IElement)element);

        public Document Add(Image image) => AddElement(image);

        private Document AddElement(IElement element)
        {
            if (!pdf.SharpDocument.IsOpen())
                pdf.SharpDocument.Open();
            pdf.SharpDocument.Add(((ElementBase)element).Build(new Style { Font = font }));
            return this;
        }

        public void Close() => pdf.Close();

        public void Dispose() => Close();
    }

    /// <summary>Writes text and images at a fixed place of a page or of a form XObject.</summary>
    public class Canvas
    {
        private readonly SharpPdf.PdfContentByte content;
        private readonly Style style = new Style();

        public Canvas(PdfCanvas pdfCanvas, Rectangle rootArea)
        {
            content = pdfCanvas.Content;
        }

        public Canvas(PdfFormXObject formXObject, PdfDocument pdfDocument)
        {
            content = formXObject.GetTemplate(pdfDocument.SharpWriter.DirectContent);
        }

        public Canvas Add(Image image)
        {
            image.Draw(content);
            return this;
        }

        public void Close()
        {
        }

        public Canvas SetFontColor(Color color)
        {
            style.Color = color;
            return this;
        }

        public Canvas SetFontSize(float size)
        {
            style.Size = size;
            return this;
        }

        public Canvas ShowTextAligned(string text, float x, float y, TextAlignment? textAlign)
        {
            int align = textAlign == TextAlignment.RIGHT ? Sharp.Element.ALIGN_RIGHT : Sharp.Element.ALIGN_LEFT;
            SharpPdf.ColumnText.ShowTextAligned(content, align, new Sharp.Phrase(text, style.ToFont()), x, y, 0);
            return this;
        }
    }
}

namespace iText.Layout.Element
{
    public interface IElement
    {
    }

    /// <summary>Common base of the elements: turns one into its iTextSharp element.</summary>
    public abstract class ElementBase
    {
        internal abstract Sharp.IElement Build(Style inherited);
    }

    public interface IBlockElement : IElement
    {
    }

    public interface ILeafElement : IElement
    {
    }

    public abstract class ElementPropertyContainer<T> : ElementBase where T : ElementPropertyContainer<T>
    {
        private PdfFont font;
        private float? fontSize;
        private Color fontColor;
        private bool bold;
        private bool underline;
        internal Border border;
        internal Border borderBottom;
        internal Color background;
        internal HorizontalAlignment? horizontalAlignment;

        public T SetFont(PdfFont pdfFont) { font = pdfFont; return (T)this; }
        public T SetFontSize(float size) { fontSize = size; return (T)this; }
        public T SetFontColor(Color color) { fontColor = color; return (T)this; }
        public T SetBold() { bold = true; return (T)this; }
        public T SetUnderline() { underline = true; return (T)this; }
        public T SetBorder(Border value) { border = value; return (T)this; }
        public T SetBorderBottom(Border value) { borderBottom = value; return (T)this; }
        public T SetBackgroundColor(Color color, float opacity) { background = color; return (T)this; }
        public T SetHorizontalAlignment(HorizontalAlignment? alignment) { horizontalAlignment = alignment; return (T)this; }

        /// <summary>The style of this element: its own settings over the inherited ones.</summary>
        internal Style Merge(Style inherited) => new Style
        {
            Font = font ?? inherited.Font,
            Size = fontSize ?? inherited.Size,
            Color = fontColor ?? inherited.Color,
            Bold = bold || inherited.Bold,
            Underline = underline || inherited.Underline,
        };
    }

    public abstract class AbstractElement<T> : ElementPropertyContainer<T> where T : AbstractElement<T>
    {
    }

    public abstract class BlockElement<T> : AbstractElement<T>, IBlockElement where T : BlockElement<T>
    {
        internal float marginTop, marginBottom, marginLeft, paddingLeft;

        public T SetMargin(float margin) { marginTop = marginBottom = marginLeft = margin; return (T)this; }
        public T SetMarginTop(float margin) { marginTop = margin; return (T)this; }
        public T SetMarginBottom(float margin) { marginBottom = margin; return (T)this; }
        public T SetMarginLeft(float margin) { marginLeft = margin; return (T)this; }
        public T SetPaddingLeft(float padding) { paddingLeft = padding; return (T)this; }

    }

    public class Text : AbstractElement<Text>, ILeafElement
    {
        private readonly string text;

        public Text(string text)
        {
            this.text = text;
        }

        internal override Sharp.IElement Build(Style inherited) => new Sharp.Chunk(text ?? "", Merge(inherited).ToFont());
    }

    public class Link : Text
    {
        private readonly PdfAction action;
        private readonly PdfLinkAnnotation annotation = new PdfLinkAnnotation();

        public Link(string text, PdfAction action) : base(text)
        {
            this.action = action;
        }

        public PdfLinkAnnotation GetLinkAnnotation() => annotation;

        internal override Sharp.IElement Build(Style inherited) => ((Sharp.Chunk)base.Build(inherited)).SetAnchor(action.Uri);
    }

    public class Paragraph : BlockElement<Paragraph>
    {
        private readonly List<ILeafElement> children = new List<ILeafElement>();

        public Paragraph()
        {
        }

        public Paragraph(string text)
        {
            children.Add(new Text(text));
        }

        public Paragraph Add(ILeafElement element)
        {
            children.Add(element);
            return this;
        }

        internal override Sharp.IElement Build(Style inherited)
        {
            var style = Merge(inherited);
            var paragraph = new Sharp.Paragraph { SpacingBefore = marginTop, SpacingAfter = marginBottom, IndentationLeft = marginLeft + paddingLeft };
            foreach (var child in children)
                paragraph.Add(((ElementBase)child).Build(style));
            return paragraph;
        }
    }

    public class Cell : BlockElement<Cell>
    {
        private readonly List<IBlockElement> children = new List<IBlockElement>();

        public Cell Add(IBlockElement element)
        {
            children.Add(element);
            return this;
        }

        internal override Sharp.IElement Build(Style inherited)
        {
            var style = Merge(inherited);
            var cell = new SharpPdf.PdfPCell { PaddingLeft = paddingLeft + 2, BackgroundColor = background?.Value };
            ApplyBorder(cell, border ?? new SolidBorder(ColorConstants.GRAY, 0.5f), Sharp.Rectangle.BOX);
            if (borderBottom != null)
                ApplyBorder(cell, borderBottom, Sharp.Rectangle.BOTTOM_BORDER);
            foreach (var child in children)
                cell.AddElement(((ElementBase)child).Build(style));
            return cell;
        }

        private static void ApplyBorder(SharpPdf.PdfPCell cell, Border value, int sides)
        {
            if (value.Width <= 0)
            {
                cell.DisableBorderSide(sides);
                return;
            }
            cell.EnableBorderSide(sides);
            cell.BorderColor = value.Color?.Value ?? Sharp.BaseColor.Black;
            cell.BorderWidth = value.Width;
        }
    }

    public class Table : BlockElement<Table>
    {
        private readonly UnitValue[] columnWidths;
        private readonly List<Cell> cells = new List<Cell>();
        private bool fullWidth;

        public Table(UnitValue[] columnWidths)
        {
            this.columnWidths = columnWidths;
        }

        public Table UseAllAvailableWidth()
        {
            fullWidth = true;
            return this;
        }

        public Table AddCell(Cell cell)
        {
            cells.Add(cell);
            return this;
        }

        internal override Sharp.IElement Build(Style inherited)
        {
            var style = Merge(inherited);
            var table = new SharpPdf.PdfPTable(columnWidths.Select(width => width.Value).ToArray())
            {
                WidthPercentage = fullWidth ? 100 : 80,
                SpacingBefore = marginTop,
                SpacingAfter = marginBottom,
            };
            foreach (var cell in cells)
                table.AddCell((SharpPdf.PdfPCell)cell.Build(style));
            // A partly filled last row is completed, as iText 7 lays it out.
            table.CompleteRow();
            return table;
        }
    }

    public class LineSeparator : BlockElement<LineSeparator>
    {
        private readonly ILineDrawer lineDrawer;

        public LineSeparator(ILineDrawer lineDrawer)
        {
            this.lineDrawer = lineDrawer;
        }

        internal override Sharp.IElement Build(Style inherited)
        {
            var line = lineDrawer as SolidLine;
            var separator = new SharpPdf.draw.LineSeparator(line?.LineWidth ?? 1, 100, line?.Color?.Value ?? Sharp.BaseColor.Black, Sharp.Element.ALIGN_CENTER, 0);
            return new Sharp.Paragraph(new Sharp.Chunk(separator)) { SpacingBefore = marginTop, SpacingAfter = marginBottom };
        }
    }

    public class Image : AbstractElement<Image>, IElement
    {
        private readonly Sharp.Image image;
        private readonly PdfFormXObject formXObject;
        private float left, bottom;

        public Image(ImageData data)
        {
            image = data.Image;
        }

        public Image(PdfFormXObject xObject)
        {
            formXObject = xObject;
        }

        public Image SetFixedPosition(float left, float bottom)
        {
            this.left = left;
            this.bottom = bottom;
            return this;
        }

        /// <summary>Draws the image at its fixed position on a canvas.</summary>
        internal void Draw(SharpPdf.PdfContentByte content)
        {
            if (formXObject != null)
            {
                content.AddTemplate(formXObject.GetTemplate(content), left, bottom);
                return;
            }
            image.SetAbsolutePosition(left, bottom);
            content.AddImage(image);
        }

        public Image ScaleToFit(float fitWidth, float fitHeight)
        {
            image.ScaleToFit(fitWidth, fitHeight);
            return this;
        }

        internal override Sharp.IElement Build(Style inherited)
        {
            if (formXObject != null)
                throw new System.NotSupportedException("A form XObject image is drawn on a Canvas only.");
            if (horizontalAlignment == HorizontalAlignment.CENTER)
                image.Alignment = Sharp.Image.ALIGN_CENTER;
            return image;
        }
    }
}
