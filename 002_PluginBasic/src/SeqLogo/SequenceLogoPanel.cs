/*
 * Draws one sequence logo in which each profile column is a position, and letters are stacked from
 * the bottom with heights equal to their value times the control height. Toolbar state and colours
 * come from MainControl at paint time, so a repaint is enough to apply a changed setting. Even
 * positions get a light grey stripe, and each letter image is made on that stripe's background so
 * it blends in.
 */
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusApi.Utils;
using PerseusLib;
using Utils.Forms;
using Utils.Util;

namespace PluginBasic.SeqLogo
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class SequenceLogoPanel : Control
    {
        public SequenceLogoControl MainControl { private get; set; }

        public float[,] ProfileData { private get; set; }

        public float[] ScaleFactors { private get; set; }

        public SequenceLogoPanel()
        {
            this.InitializeComponent();
        }

        #region Protected methods

        /// <summary>
        /// Wraps the Windows Forms Graphics so the same DoPaint can also draw onto other IGraphics
        /// targets.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            DoPaint(new CGraphics(pe.Graphics));
        }

        #endregion

        private static readonly Color bgCol = Color.FromArgb(255, 240, 240, 240);

        /// <summary>
        /// Uses the owning control's palette when one exists; otherwise it returns 20 RoyalBlue
        /// entries, one per letter index.
        /// </summary>
        Color[] GetColors()
        {
            if (MainControl != null)
            {
                var colors = MainControl.GetColors();
                if (colors != null)
                {
                    return colors;
                }
            }
            var defaultColors = new Color[20];
            for (int i = 0; i < 20; i++)
            {
                defaultColors[i] = Color.RoyalBlue;
            }
            return defaultColors;
        }

        /// <summary>
        /// Letters are drawn in the given order starting at the bottom edge, so order[0] sits
        /// lowest, and a letter whose image comes back null takes no space. Fractions that sum to 1
        /// fill the full height.
        /// </summary>
        private void PaintPosition(int ix1, int ix2, IList<float> w, int[] order, IGraphics graphics,
            IList<Color> colors, Color bgColor)
        {
            float posy = Height;
            for (int i = 0; i < 20; i++)
            {
                float letterHeight = w[order[i]]*Height;
                char c = SequenceLogo.aas[order[i]];

                var im = Chars.GetImage(c, ix2 - ix1, (int) Math.Round(letterHeight), colors[order[i]],
                    bgColor);
                if (im != null)
                {
                    posy -= letterHeight;
                    graphics.DrawImageUnscaled(im, ix1, (int) Math.Round(posy));
                }
            }
        }

        /// <summary>
        /// MainControl must be set whenever ProfileData is, because both toggles are read from it.
        /// </summary>
        public void DoPaint(IGraphics g)
        {
            if (ProfileData == null)
            {
                return;
            }
            bool scaleByEntropy = MainControl.ScaleByEntropy;
            bool doOrder = MainControl.OrderByFrequency;
            int npos = ProfileData.GetLength(1);
            Color[] colors = GetColors();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (int i = 0; i < npos; i++)
            {
                // Spreads Width-1 pixels over the positions with rounding: with Width 301 and 15
                // positions, position 0 spans 0 to 20 and position 1 spans 20 to 40.
                int ix1 = (int)Math.Round((float)(i*(Width - 1))/npos);
                int ix2 = (int)Math.Round((float)((i + 1)*(Width - 1))/npos);
                if (i%2 == 0)
                {
                    Brush bgBrush = new SolidBrush(bgCol);
                    g.FillRectangle(bgBrush, ix1, 0, ix2 - ix1, Height);
                    bgBrush.Dispose();
                }
                // Only rows 0 to 19 of the current position are read, so ProfileData needs at
                // least 20 rows.
                var fractions = new float[20];
                for (int j = 0; j < fractions.Length; j++)
                {
                    fractions[j] = ProfileData[j, i];
                }
                // Without ordering, letters are stacked in index order.
                int[] order = doOrder ? ArrayUtils.Order(fractions) : ArrayUtils.ConsecutiveInts(0, fractions.Length);
                float scaleFactor = 1;
                // Scaling applies only when the toggle is on and factors exist. It multiplies
                // every letter at this position by the same factor after the order is fixed, so
                // the stacking order is unaffected.
                if (ScaleFactors != null && scaleByEntropy)
                {
                    scaleFactor = ScaleFactors[i];
                }
                for (int j = 0; j < fractions.Length; j++)
                {
                    fractions[j] *= scaleFactor;
                }
                PaintPosition(ix1, ix2, fractions, order, g, colors, (i%2 == 0) ? bgCol : Color.White);
            }
            // Resets smoothing to the default mode after drawing.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
