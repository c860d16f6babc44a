namespace Talnelia._360Sync.WindowsSync.Constants
{
    /// <summary>
    /// Placement of the header, footer and page numbering drawn on every page of a report, in
    /// points (A4 is 595 x 842).
    /// </summary>
    public static class PDFConstants
    {
        public const float LeftMarginHeaderFooter = 36f;
        public const float RightMarginHeaderFooter = 36f;
        public const float TopMarginHeaderFooter = 30f;
        public const float TopMarginHeaderLine = 36f;
        public const float LeftMarginReportTable = 36f;
        public const float BottomMargin = 50f;
        public const float PageNumberBottomDivisor = 2f;
        public const float ZeroRotation = 0f;
        public const float FontSize10 = 10f;
        public const float TextMatrixX = 100f;
        public const float TextMatrixY = 25f;
        public const float NumPageTemplateWidth = 50f;
        public const float NumPageTemplateHeight = 50f;
        public const float NumPageTemplateRightOffset = 55f;
        public const float NumPageTemplateY = 25f;
        public const float RightMarginPageNum = 36f;
        public const float GetBottom = 40f;
    }
}
