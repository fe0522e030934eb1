/*
 * Shows a set of numeric profiles in a plot with a toolbar above it for choosing the colour mode,
 * editing the colour scale, picking the selection colour and exporting an image. The constructor
 * sets up a shared colour scale, owned by a ColorsForm and handed to the plot, so edits made in
 * that form repaint the plot through UpdateColor. Data, value range and selection pass straight
 * through to the plot. SetData also stretches the scale's maximum to the largest distance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Util;

namespace PluginBasic.Hclust
{
	public class ClusterProfileControl: UserControl
	{
		private ToolStrip toolStrip1;
		ClusterProfilePlot clusterProfilePlot;
		private ToolStripComboBox colorComboBox;
		private ToolStripButton colorScaleButton;
		private ToolStripButton saveAsButton;
		private ToolStripButton selectionColorButton;
		private ToolStripLabel sizeLabel;
		private readonly ColorsForm colorsForm;

		private IContainer components = null;

		public ClusterProfileControl()
		{
			InitializeComponent();
			// Matches the combo box's starting index of 1 ("Distance from center"), which is set
			// below.
			clusterProfilePlot.ColorByDistance = true;
			colorsForm = new ColorsForm();
			colorsForm.ColorScale.SetLogarithmic(false);
			colorsForm.ColorScale.Min = 0.0;
			colorsForm.ColorScale.Max = 1.0;
			colorsForm.ColorScale.InitColors(new Color[] { Color.Red, Color.Orange, Color.Yellow, Color.FromArgb(0, 0, 255, 0) }, new double[] { 0.2, 0.5, 0.7, 1 });
			colorsForm.ColorScale.OnColorChange += UpdateColor;
			// The handler is attached before SelectedIndex is set, so setting the index fires it
			// once and syncs the plot with the combo box.
			colorComboBox.SelectedIndexChanged += ColorComboBoxSelectedIndexChanged;
			colorComboBox.SelectedIndex = 1;
			selectionColorButton.BackColor = clusterProfilePlot.SelectionColor;
			clusterProfilePlot.ColorScale = colorsForm.ColorScale;
		}

		private void ColorComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			clusterProfilePlot.ColorByDistance = ColorByDistance;
			clusterProfilePlot.InvalidateBackgroundImages();
			clusterProfilePlot.Invalidate(true);
		}

		private void UpdateColor()
		{
			clusterProfilePlot.InvalidateBackgroundImages();
			clusterProfilePlot.Invalidate(true);
		}

		public void SetData(string[] names, Color[] columnColors, float[][] profiles, Color[] colors, float[] dist)
		{
			// Leaves 3% headroom above the largest distance, so with a largest distance of 2.0 the
			// scale runs up to 2.06.
			colorsForm.ColorScale.Max = ArrayUtils.Max(dist)*1.03;
			clusterProfilePlot.SetData(names, columnColors, profiles, colors, dist);
		}

		public void SetMinMax(float min, float max)
		{
			clusterProfilePlot.SetMinMax(min, max);
		}

		private void ColorScaleButtonClick(object sender, EventArgs e)
		{
			// The form is hidden first so that Show(this) reopens it with this control as owner,
			// whether or not it was already open.
			colorsForm.Visible = false;
			if (colorsForm.WindowState == FormWindowState.Minimized)
			{
				colorsForm.WindowState = FormWindowState.Normal;
			}
			colorsForm.BringToFront();
			colorsForm.Focus();
			colorsForm.Show(this);
		    }

		public bool ColorByDistance
		{
			// Index 1 is the "Distance from center" entry. Index 0 ("Cluster") uses each profile's
			// own colour.
			get { return colorComboBox.SelectedIndex == 1; }
		}

		public ColorScale ColorScale
		{
			get { return colorsForm.ColorScale; }
		}

		public void SetSelection(int[] sel)
		{
			clusterProfilePlot.SetSelection(sel);
		}

		private void SelectionColorButtonClick(object sender, EventArgs e)
		{
			using var d = new ColorDialog();
			if (d.ShowDialog() != DialogResult.OK) return;
			clusterProfilePlot.SelectionColor = d.Color;
			selectionColorButton.BackColor = d.Color;
			clusterProfilePlot.Invalidate(true);
		}

		private void SaveAsButtonClick(object sender, EventArgs e)
		{
			Printing.Print(clusterProfilePlot, "HeatMap", clusterProfilePlot.Width, clusterProfilePlot.Height);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The null checks are needed because size changes can be raised before
			// InitializeComponent has created these fields. The label shows the plot's size, which
			// is also the size SaveAsButtonClick exports.
			if (sizeLabel != null && clusterProfilePlot != null) sizeLabel.Text = "width=" + clusterProfilePlot.Width + ", height=" + clusterProfilePlot.Height;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				// colorsForm is created in code and is not part of components, so it is disposed
				// separately.
				colorsForm.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ClusterProfileControl));
			this.toolStrip1 = new ToolStrip();
			this.colorComboBox = new ToolStripComboBox();
			this.colorScaleButton = new ToolStripButton();
			this.selectionColorButton = new ToolStripButton();
			this.saveAsButton = new ToolStripButton();
			this.clusterProfilePlot = new ClusterProfilePlot();
			this.sizeLabel = new ToolStripLabel();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.colorComboBox,
            this.colorScaleButton,
            this.selectionColorButton,
            this.saveAsButton,
			this.sizeLabel});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(395, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// colorComboBox
			// 
			this.colorComboBox.Items.AddRange(new object[] {
            "Cluster",
            "Distance from center"});
			this.colorComboBox.Name = "colorComboBox";
			this.colorComboBox.Size = new System.Drawing.Size(150, 25);
			this.colorComboBox.ToolTipText = "Color mode";
			// 
			// colorScaleButton
			// 
			this.colorScaleButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.colorScaleButton.Image = ((Image) (resources.GetObject("colorScaleButton.Image")));
			this.colorScaleButton.ImageTransparentColor = Color.Magenta;
			this.colorScaleButton.Name = "colorScaleButton";
			this.colorScaleButton.Size = new System.Drawing.Size(23, 22);
			this.colorScaleButton.Text = "Color scale";
			this.colorScaleButton.Click += ColorScaleButtonClick;
			// 
			// selectionColorButton
			// 
			this.selectionColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.selectionColorButton.ImageTransparentColor = Color.Magenta;
			this.selectionColorButton.Name = "selectionColorButton";
			this.selectionColorButton.Size = new System.Drawing.Size(23, 22);
			this.selectionColorButton.Text = "Selection color";
			this.selectionColorButton.Click += SelectionColorButtonClick;
			// 
			// saveAsButton
			// 
			this.saveAsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveAsButton.Image = ((Image) (resources.GetObject("saveAsButton.Image")));
			this.saveAsButton.ImageTransparentColor = Color.Magenta;
			this.saveAsButton.Name = "saveAsButton";
			this.saveAsButton.Size = new System.Drawing.Size(23, 22);
			this.saveAsButton.Text = "Export image";
			this.saveAsButton.Click += SaveAsButtonClick;
			// 
			// clusterProfilePlot
			// 
			this.clusterProfilePlot.ColumnHeaderHeight = 100;
			this.clusterProfilePlot.Dock = DockStyle.Fill;
			this.clusterProfilePlot.Location = new System.Drawing.Point(0, 25);
			this.clusterProfilePlot.Name = "clusterProfilePlot";
			this.clusterProfilePlot.RowHeaderWidth = 60;
			this.clusterProfilePlot.SelectionColor = Color.Blue;
			this.clusterProfilePlot.Size = new System.Drawing.Size(395, 314);
			this.clusterProfilePlot.TabIndex = 1;
			this.clusterProfilePlot.VisibleX = 0;
			this.clusterProfilePlot.VisibleY = 0;
			// 
			// sizeLabel
			// 
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(0, 22);			
			// 
			// ClusterProfileControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.clusterProfilePlot);
			this.Controls.Add(this.toolStrip1);
			this.Name = "ClusterProfileControl";
			this.Size = new System.Drawing.Size(395, 339);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
