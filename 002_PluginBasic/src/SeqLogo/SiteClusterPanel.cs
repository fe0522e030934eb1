using BaseLib.Graphic;

namespace PluginBasic.SeqLogo
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One cell of the logo grid: the motif's name and number of windows in a title band at the
    /// top, and its logo in a SequenceLogoPanel below. The split percentage is the title band's
    /// share of the height, so a smaller split leaves more room for the logo.
    /// </summary>
    public class SiteClusterPanel : Control
    {
        private readonly SequenceLogoPanel logoPanel;
        private string title = "";
        private int splitPercentage = 20;

        public SiteClusterPanel()
        {
            logoPanel = new SequenceLogoPanel();
            Controls.Add(logoPanel);
            ResizeRedraw = true;
        }

        /// <summary>
        /// The control whose buttons and colours the logo follows.
        /// </summary>
        public SequenceLogoControl MainControl
        {
            set { logoPanel.MainControl = value; }
        }

        /// <summary>
        /// data and scale go to the logo as its ProfileData and ScaleFactors. A sum of -1 is not
        /// shown.
        /// </summary>
        public void SetData(string name, float[,] data, float[] scale, int sum)
        {
            title = sum >= 0 ? name + " (" + sum + ")" : name;
            logoPanel.ProfileData = data;
            logoPanel.ScaleFactors = scale;
            Invalidate(true);
        }

        public int GetSplitPercentage()
        {
            return splitPercentage;
        }

        public void SetSplitPercentage(int x)
        {
            splitPercentage = Math.Max(0, Math.Min(100, x));
            LayoutLogo();
            Invalidate(true);
        }

        private int TitleHeight
        {
            get { return Height*splitPercentage/100; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutLogo();
        }

        private void LayoutLogo()
        {
            logoPanel.SetBounds(0, TitleHeight, Width, Height - TitleHeight);
            logoPanel.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintTitle(new CGraphics(e.Graphics));
        }

        /// <summary>
        /// For the PDF export, which clips to this panel's cell but does not move the origin: the
        /// panel draws itself at its location in the grid.
        /// </summary>
        public void DoPaint(IGraphics g)
        {
            g.TranslateTransform(Left, Top);
            PaintTitle(g);
            g.TranslateTransform(0, logoPanel.Top);
            logoPanel.DoPaint(g);
            g.ResetTransform();
        }

        /// <summary>
        /// The title is centred in its band, in a font that fits the band's height.
        /// </summary>
        private void PaintTitle(IGraphics g)
        {
            int h = TitleHeight;
            if (h < 6 || string.IsNullOrEmpty(title))
            {
                return;
            }
            using (var font = new Font("Arial", Math.Min(14, h*0.6f), FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat {Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center})
            {
                g.DrawString(title, font, Brushes.Black, new Point(Width/2, h/2), format);
            }
        }
    }
}
