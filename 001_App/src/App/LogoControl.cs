/*
 * Draws a branded logo area: LogoControl holds a GradientPanel that fills itself with a gradient
 * from a brand colour to white, and two hand-cursor picture boxes whose clicks can open a brand
 * website. BrandExtensions maps a Brand value to a title, URL, image, icon, banner, colour or logo
 * control, each by one two-way test. Sizes, thresholds and brand choices come from FeatureFlags
 * lookups, and names and resource keys come from StringTable2.
 */
namespace App
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed class LogoControl : UserControl
    {
        /// <summary>
        /// Set from a flag in the constructor and changed through OpenWebsiteOnClick.
        /// </summary>
        private bool openWebsiteOnClick;
        private IContainer components;
        private PictureBox secondaryPictureBox;
        private PictureBox primaryPictureBox;
        private GradientPanel gradientPanel;

        public LogoControl()
        {
            openWebsiteOnClick = FeatureFlags.Get(44120) != 0;
            DoubleBufferedSetter.Call(this, FeatureFlags.Get(44124) != 0);
            InitializeComponent();
            // The picture boxes exist only after InitializeComponent, so the click handlers are
            // bound after it.
            ClickHandlerBinder.Invoke(secondaryPictureBox, new EventHandler(PictureBox_Click));
            ClickHandlerBinder.Invoke(primaryPictureBox, new EventHandler(PictureBox_Click));
        }

        [Browsable(true)]
        [Description("Specifies if the TALNELIA website should be opened in a browser when one of the graphics are clicked on.")]
        public bool OpenWebsiteOnClick
        {
            get
            {
                return openWebsiteOnClick;
            }
            set
            {
                openWebsiteOnClick = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Keeps the panel at this control's size so the gradient follows every resize.
            ControlSizeAssigner.Invoke(gradientPanel, ControlSizeReader.Call(this));
        }

        private void PictureBox_Click(object sender, EventArgs e)
        {
            if (OpenWebsiteFlagReader.Call(this))
            {
                // The brand comes from a flag, so every LogoControl opens the same URL from
                // GetBrandUrl.
                BrandExtensions.OpenBrandWebsite((BrandExtensions.Brand)FeatureFlags.Get(43956));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is released only when disposing is true and it is non-null;
                // base.Dispose runs in both cases.
                if (components != null)
                {
                    EnumeratorDisposer.Invoke(components);
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspends layout and begins initialization before setting properties, then ends
        /// initialization and resumes layout, so the settings apply as one batch; both images are
        /// read from a resource manager for a resolved type.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = ComponentResourceManagerFactory.Call(TypeResolver2.Call(HandlerTypeHandle.GetTypeHandle()));
            gradientPanel = new GradientPanel();
            primaryPictureBox = PictureBoxFactory.Call();
            secondaryPictureBox = PictureBoxFactory.Call();
            LayoutSuspender.Invoke(gradientPanel);
            PictureBoxInitStarter.Invoke(primaryPictureBox);
            PictureBoxInitStarter.Invoke(secondaryPictureBox);
            LayoutSuspender.Call(this);
            ControlCollectionAdder.Invoke(ControlCollectionAccessor.Invoke(gradientPanel), primaryPictureBox);
            ControlCollectionAdder.Invoke(ControlCollectionAccessor.Invoke(gradientPanel), secondaryPictureBox);
            DockAccessor.Invoke(gradientPanel, (DockStyle)FeatureFlags.Get(43960));
            LocationAccessor.Invoke(gradientPanel, new Point(FeatureFlags.Get(43964), FeatureFlags.Get(43968)));
            MarginAccessor.Invoke(gradientPanel, new Padding(FeatureFlags.Get(43972)));
            NameAccessor.Invoke(gradientPanel, StringTable2.Get(142925));
            ControlPaddingSetter.Invoke(gradientPanel, new Padding(FeatureFlags.Get(43976)));
            ControlSizeAssigner.Invoke(gradientPanel, new Size(FeatureFlags.Get(43980), FeatureFlags.Get(43984)));
            ControlTabIndexSetter.Invoke(gradientPanel, FeatureFlags.Get(43988));
            ControlBackColorSetter.Invoke(primaryPictureBox, BackColorSource.Call());
            ControlCursorSetter.Invoke(primaryPictureBox, HandCursorReader.Call());
            DockAccessor.Invoke(primaryPictureBox, (DockStyle)FeatureFlags.Get(43992));
            ImageAccessor.Invoke(primaryPictureBox, ImageCast.Cast(ResourceObjectReader.Invoke(resources, StringTable2.Get(142948))));
            PictureBoxInitialImageSetter.Invoke(primaryPictureBox, ImageHolder.Image);
            LocationAccessor.Invoke(primaryPictureBox, new Point(FeatureFlags.Get(43996), FeatureFlags.Get(44000)));
            MarginAccessor.Invoke(primaryPictureBox, new Padding(FeatureFlags.Get(44004), FeatureFlags.Get(44008), FeatureFlags.Get(44012), FeatureFlags.Get(44016)));
            ControlSizeAssigner.Invoke(primaryPictureBox, new Size(FeatureFlags.Get(44020), FeatureFlags.Get(44024)));
            NameAccessor.Invoke(primaryPictureBox, StringTable2.Get(142997));
            ControlSizeAssigner.Invoke(primaryPictureBox, new Size(FeatureFlags.Get(44028), FeatureFlags.Get(44032)));
            SizeModeAccessor.Invoke(primaryPictureBox, (PictureBoxSizeMode)FeatureFlags.Get(44036));
            PictureBoxTabIndexSetter.Invoke(primaryPictureBox, FeatureFlags.Get(44040));
            TabStopAccessor.Invoke(primaryPictureBox, FeatureFlags.Get(44044) != 0);
            ControlBackColorSetter.Invoke(secondaryPictureBox, BackColorSource.Call());
            ControlCursorSetter.Invoke(secondaryPictureBox, HandCursorReader.Call());
            ImageAccessor.Invoke(secondaryPictureBox, ImageCast.Cast(ResourceObjectReader.Invoke(resources, StringTable2.Get(143034))));
            LocationAccessor.Invoke(secondaryPictureBox, new Point(FeatureFlags.Get(44048), FeatureFlags.Get(44052)));
            MarginAccessor.Invoke(secondaryPictureBox, new Padding(FeatureFlags.Get(44056)));
            ControlSizeAssigner.Invoke(secondaryPictureBox, new Size(FeatureFlags.Get(44060), FeatureFlags.Get(44064)));
            NameAccessor.Invoke(secondaryPictureBox, StringTable2.Get(143083));
            ControlSizeAssigner.Invoke(secondaryPictureBox, new Size(FeatureFlags.Get(44068), FeatureFlags.Get(44072)));
            SizeModeAccessor.Invoke(secondaryPictureBox, (PictureBoxSizeMode)FeatureFlags.Get(44076));
            PictureBoxTabIndexSetter.Invoke(secondaryPictureBox, FeatureFlags.Get(44080));
            TabStopAccessor.Invoke(secondaryPictureBox, FeatureFlags.Get(44084) != 0);
            ContainerControlAutoScaleModeSetter.Call(this, (AutoScaleMode)FeatureFlags.Get(44088));
            UserControlAutoSizeModeSetter.Call(this, (AutoSizeMode)FeatureFlags.Get(44092));
            BackgroundImageLayoutAccessor.Invoke(this, (ImageLayout)FeatureFlags.Get(44096));
            ControlCollectionAdder.Invoke(ControlCollectionAccessor.Call(this), gradientPanel);
            MarginAccessor.Call(this, new Padding(FeatureFlags.Get(44100)));
            NameAccessor.Call(this, StringTable2.Get(143120));
            ControlSizeAssigner.Call(this, new Size(FeatureFlags.Get(44104), FeatureFlags.Get(44108)));
            LayoutResumer.Invoke(gradientPanel, FeatureFlags.Get(44112) != 0);
            PictureBoxInitEnder.Invoke(primaryPictureBox);
            PictureBoxInitEnder.Invoke(secondaryPictureBox);
            LayoutResumer.Call(this, FeatureFlags.Get(44116) != 0);
        }
    }

    internal sealed class GradientPanel : Panel
    {
        public GradientPanel()
        {
            DoubleBufferedSetter.Call(this, FeatureFlags.Get(44144) != 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle bounds = GradientPanelClientRectangleReader.Call(this);

            // Paints only when the client width and then the height exceed flag thresholds;
            // otherwise nothing is drawn, not even a default background.
            if (RectangleWidthReader.Call(ref bounds) > FeatureFlags.Get(44128))
            {
                bounds = GradientPanelClientRectangleReader.Call(this);

                if (RectangleHeightReader.Call(ref bounds) > FeatureFlags.Get(44132))
                {
                    // The gradient runs from the colour of a flag-chosen brand to white across the
                    // whole client rectangle.
                    System.Drawing.Drawing2D.LinearGradientBrush brush = GradientBrushFactory.Call(GradientPanelClientRectangleReader.Call(this), BrandExtensions.GetBrandColor((BrandExtensions.Brand)FeatureFlags.Get(44136)), WhiteColorReader.Call(), (System.Drawing.Drawing2D.LinearGradientMode)FeatureFlags.Get(44140));

                    try
                    {
                        RectangleFiller.Invoke(PaintGraphicsReader.Invoke(e), brush, GradientPanelClientRectangleReader.Call(this));
                    }
                    finally
                    {
                        // The finally block frees the brush even if filling throws.
                        if (brush != null)
                        {
                            EnumeratorDisposer.Invoke(brush);
                        }
                    }
                }
            }
        }
    }

    internal static class BrandExtensions
    {
        public static string GetBrandTitle(this Brand brand)
        {
            // Each lookup takes its first branch only when the brand equals the second flag value
            // and differs from the first; if the two flag values were equal, no brand could reach
            // the first branch.
            return (int)brand != FeatureFlags.Get(44148) && (int)brand == FeatureFlags.Get(44152) ? StringTable2.Get(142336) : StringTable2.Get(143141);
        }

        public static Control CreateBrandControl(this Brand brand)
        {
            // Picks SecondaryLogoControl or LogoControl by the same test, then docks the result by
            // a flag value.
            Control control = (int)brand != FeatureFlags.Get(44156) && (int)brand == FeatureFlags.Get(44160) ? new SecondaryLogoControl() : new LogoControl();
            DockAccessor.Invoke(control, (DockStyle)FeatureFlags.Get(44164));
            return control;
        }

        public static string GetBrandUrl(this Brand brand)
        {
            return (int)brand != FeatureFlags.Get(44168) && (int)brand == FeatureFlags.Get(44172) ? StringTable2.Get(143174) : StringTable2.Get(143225);
        }

        public static void OpenBrandWebsite(this Brand brand)
        {
            // Hands the URL from GetBrandUrl to ShellProcessStarter, so the same branch test
            // decides which site opens.
            ShellProcessStarter.Call(GetBrandUrl(brand));
        }

        public static Image GetBrandImage(this Brand brand)
        {
            return (int)brand != FeatureFlags.Get(44176) && (int)brand == FeatureFlags.Get(44180) ? AlternateBrandImageSource.Call() : DefaultBrandImageSource.Call();
        }

        public static Icon GetBrandIcon(this Brand brand)
        {
            return (int)brand != FeatureFlags.Get(44184) && (int)brand == FeatureFlags.Get(44188) ? DocsIconReader.Call() : WindowsIconReader.Call();
        }

        public static Image GetBrandBanner(this Brand brand)
        {
            return (int)brand != FeatureFlags.Get(44192) && (int)brand == FeatureFlags.Get(44196) ? AlternateBrandBannerSource.Call() : DefaultBrandBannerSource.Call();
        }

        public static Color GetBrandColor(this Brand brand)
        {
            // Each branch builds its colour from three flag values.
            return (int)brand != FeatureFlags.Get(44200) && (int)brand == FeatureFlags.Get(44204) ? ColorFactory.Call(FeatureFlags.Get(44208), FeatureFlags.Get(44212), FeatureFlags.Get(44216)) : ColorFactory.Call(FeatureFlags.Get(44220), FeatureFlags.Get(44224), FeatureFlags.Get(44228));
        }

        /// <summary>
        /// Default has the value 0, as default(Brand) does, and every lookup sends it to its
        /// second branch.
        /// </summary>
        public enum Brand
        {
            Default = 0,
            NorsaLia = 1,
            alleBex = 2
        }
    }
}
