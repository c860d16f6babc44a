/*
 * Turns one image file into a one-page PDF by scaling the image to fit inside the default page's
 * margins, centering it, writing it to a temporary PDF and copying that file over the requested
 * output path. Missing or zero-length inputs are rejected before any file is created. The finally
 * block removes the temporary PDF and any temporary image copy, whether the conversion succeeds or
 * throws.
 */
using Talnelia._360Sync.Platform;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;

namespace Talnelia._360Sync.WindowsSync.Utils
{
    /// <summary>
    /// Helper class for PDF operations using iText7
    /// </summary>
    public class PdfHelper
    {
        /// <summary>
        /// Converts an image to PDF and returns the path to the generated PDF
        /// </summary>
        /// <param name="imagePath">Path to the input image</param>
        /// <param name="pdfOutputPath">Path where PDF should be saved</param>
        /// <returns>Path to the created PDF file</returns>
        public static string ConvertImageToPDF(string imagePath, string pdfOutputPath)
        {
            if (!System.IO.File.Exists(imagePath))
            {
                throw new System.IO.FileNotFoundException(string.Format("Image file does not exist: {0}", imagePath));
            }
            var fileInfo = new System.IO.FileInfo(imagePath);
            if (fileInfo.Length == 0)
            {
                throw new ArgumentException(string.Format("Image file is empty: {0}", imagePath));
            }

            string compressedImagePath = string.Empty;
            // GetTempFileName creates an empty file and returns its path. The PDF is built there,
            // so a conversion that throws before the final copy leaves the output path untouched.
            string tempPdfPath = System.IO.Path.GetTempFileName();

            try
            {
                // Copy images with over-long paths to a temporary location
                if (imagePath.Length > 260)
                {
                    // Paths longer than 260 characters are copied into the temp folder under their
                    // bare file name, replacing any file already there with that name.
                    compressedImagePath = Utility.File.CombinePaths(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(imagePath));
                    if (System.IO.File.Exists(compressedImagePath))
                    {
                        System.IO.File.Delete(compressedImagePath);
                    }
                    System.IO.File.Copy(imagePath, compressedImagePath, true);
                }

                // These using blocks must close before the copy below, because disposing the
                // Document finishes and closes the PDF in the temp file.
                using (PdfWriter writer = new PdfWriter(tempPdfPath))
                using (PdfDocument pdfDoc = new PdfDocument(writer))
                using (Document document = new Document(pdfDoc))
                {
                    string imagePathtoUse = string.IsNullOrEmpty(compressedImagePath) ? imagePath : compressedImagePath;
                    try
                    {
                        Image image = new Image(iText.IO.Image.ImageDataFactory.Create(imagePathtoUse));
                        var pageSize = pdfDoc.GetDefaultPageSize();
                        float availableWidth = pageSize.GetWidth() - document.GetLeftMargin() - document.GetRightMargin();
                        // With the iText defaults of an A4 page (595 x 842 points) and 36-point
                        // margins, the box is 523 x 770. ScaleToFit keeps the aspect ratio, so a
                        // 1046 x 770 image becomes 523 x 385.
                        float availableHeight = pageSize.GetHeight() - document.GetTopMargin() - document.GetBottomMargin();
                        image.ScaleToFit(availableWidth, availableHeight);
                        image.SetHorizontalAlignment(HorizontalAlignment.CENTER);
                        document.Add(image);
                    }
                    catch (System.IO.IOException ex)
                    {
                        // Only IOException is rethrown as ArgumentException; other exceptions from
                        // iText propagate unchanged.
                        throw new ArgumentException(string.Format("Invalid or corrupted image file: {0}", ex.Message));
                    }
                }
                // Save final PDF
                System.IO.File.Copy(tempPdfPath, pdfOutputPath, true);
            }
            finally
            {
                // Cleanup temporary files
                if (compressedImagePath != null && System.IO.File.Exists(compressedImagePath))
                {
                    System.IO.File.Delete(compressedImagePath);
                }
                if (System.IO.File.Exists(tempPdfPath))
                {
                    System.IO.File.Delete(tempPdfPath);
                }
            }

            return pdfOutputPath;
        }
    }
}
