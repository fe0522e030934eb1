/*
 * Code-behind for a dialog that edits a node's description, whether that description is shown, and
 * the node's fill and line colors. The caller sets the properties before showing the dialog. When
 * DialogResult is true, it reads back the values, and the HasChanged flags report which ones the
 * user touched. Colors are held as System.Drawing colors and copied onto the WPF buttons as
 * SolidColorBrush backgrounds, so each button shows the current choice.
 */
namespace PerseusLib.Workflow {
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using Color = System.Drawing.Color;
    using ColorDialog = System.Windows.Forms.ColorDialog;

    public partial class PropertiesWindow {
        private Color fillColor;
        private Color lineColor;
        /// <summary>
        /// Baseline for DescriptionHasChanged; only the Description setter updates it, typing in
        /// the box does not.
        /// </summary>
        private string initialDescription = "";

        public PropertiesWindow() {
            this.InitializeComponent();
            // Focusing and selecting all the text lets the user's first keystrokes replace the
            // existing description.
            this.DescriptionTextBox.Focus();
            this.DescriptionTextBox.SelectAll();
        }

        public string Description {
            get { return this.DescriptionTextBox.Text; }
            set {
                this.DescriptionTextBox.Text = value;
                // Recording the baseline here means a description set in code is not reported as a
                // change.
                this.initialDescription = value;
            }
        }

        public bool ShowDescription {
            get {
                var b = this.DescriptionCheckBox.IsChecked;
                // IsChecked is a nullable bool, so an indeterminate (null) state reads as false.
                return b.GetValueOrDefault() && b.HasValue;
            }
            set { this.DescriptionCheckBox.IsChecked = value; }
        }

        public Color FillColor {
            get { return this.fillColor; }
            set {
                this.fillColor = value;
                // Assigning in code updates the swatch but leaves FillColorHasChanged untouched;
                // only a pick made through the color dialog sets that flag.
                this.FillColorButton.Background =
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.fillColor.A, this.fillColor.R, this.fillColor.G,
                                                       this.fillColor.B));
            }
        }

        public Color LineColor {
            get { return this.lineColor; }
            set {
                this.lineColor = value;
                this.LineColorButton.Background =
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(this.lineColor.A, this.lineColor.R, this.lineColor.G,
                                                       this.lineColor.B));
            }
        }

        public bool DescriptionHasChanged {
            get { return !this.initialDescription.Equals(this.Description); }
        }

        public bool ShowDescriptionHasChanged { get; set; }

        public bool FillColorHasChanged { get; set; }

        public bool LineColorHasChanged { get; set; }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, so the caller
        /// discards the edits.
        /// </summary>
        private void CancelButton_OnClick(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
            this.Close();
        }

        private void FillColorButton_OnClick(object sender, RoutedEventArgs e) {
            var cd = new ColorDialog();
            // Only OK from the WinForms ColorDialog stores the new color and sets the flag;
            // cancelling keeps the previous color.
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.FillColorButton.Background =
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B));
                this.fillColor = cd.Color;
                this.FillColorHasChanged = true;
            }
        }

        private void LineColorButton_OnClick(object sender, RoutedEventArgs e) {
            var cd = new ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.LineColorButton.Background =
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B));
                this.lineColor = cd.Color;
                this.LineColorHasChanged = true;
            }
        }

        private void OnKeyDownHandler(object sender, KeyEventArgs e) {
            // Return confirms the dialog just like the OK button, wherever this handler is
            // attached.
            if (e.Key == Key.Return) {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void DescriptionCheckBox_OnClick(object sender, RoutedEventArgs e) {
            // The flag is set on any click, even if the box ends up back in its original state.
            this.ShowDescriptionHasChanged = true;
        }
    }
}
