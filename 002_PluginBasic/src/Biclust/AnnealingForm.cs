/*
 * A small WinForms tool window that drives a biclustering run through a McmcReporter. The
 * reporter's State is the switch shared between the UI thread and the worker thread. The buttons
 * only change State; a run that checks the reporter, as BiclusterAlg.Cluster does between
 * temperatures, holds or ends accordingly. Reports arrive through the reporter's Reported event
 * and are passed to the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace PluginBasic.Biclust {
    /// <summary>
    /// Runs the annealing of an interactive biclustering again: Start runs Action on a thread of
    /// its own, Pause holds it and Stop ends it after the current temperature. The temperature
    /// can be set before and during a run; UpdateT passes it on. The form only hides when it is
    /// closed, so that it can be shown again.
    /// </summary>
    public class AnnealingForm : Form {
        private readonly McmcReporter reporter = new McmcReporter();
        private Label temperatureLabel;
        private TextBox temperatureBox;
        private Button setTemperatureButton;
        private Button startButton;
        private Button pauseButton;
        private Button stopButton;
        private Label stateLabel;
        private IContainer components = null;

        public AnnealingForm() {
            InitializeComponent();
            reporter.Reported += Reported;
            FormClosing += (sender, e) => {
                // Only a close by the user is turned into Hide; other close reasons go ahead.
                if (e.CloseReason == CloseReason.UserClosing) {
                    e.Cancel = true;
                    Hide();
                }
            };
            // Action is usually set after construction, so OnVisibleChanged refreshes the buttons
            // again when the form is shown.
            UpdateButtons();
        }

        public Action Action { get; set; }

        public Action<double> UpdateT { get; set; }

        public McmcReporter McmcReporter {
            get { return reporter; }
        }

        private void Reported(int step, double temperature, double energy) {
            // The run reports from its own thread; a form that is gone is not updated.
            try {
                // BeginInvoke throws when the form has no handle or is disposed; the catch drops
                // that report.
                BeginInvoke((Action) (() => {
                    stateLabel.Text = "Step " + step + ", temperature " + temperature.ToString("g4", CultureInfo.InvariantCulture) +
                        ", energy " + energy.ToString("g6", CultureInfo.InvariantCulture);
                }));
            } catch (Exception) { }
        }

        private void UpdateButtons() {
            PlayerState state = reporter.State;
            // NotRunning enables only Start, and only when an Action is set. Running enables Pause
            // and Stop. Paused enables Stop and Start, labelled Resume.
            startButton.Enabled = Action != null && state != PlayerState.Running;
            startButton.Text = state == PlayerState.Paused ? "Resume" : "Start";
            pauseButton.Enabled = state == PlayerState.Running;
            stopButton.Enabled = state != PlayerState.NotRunning;
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            UpdateButtons();
        }

        private void SetTemperatureButtonClick(object sender, EventArgs e) {
            double t;
            if (!double.TryParse(temperatureBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out t) || t <= 0) {
                MessageBox.Show("The temperature must be a positive number.");
                return;
            }
            if (UpdateT != null) {
                UpdateT(t);
            }
        }

        private void StartButtonClick(object sender, EventArgs e) {
            // Resuming only flips the state back to Running; the existing thread carries on and no
            // new one starts.
            if (reporter.State == PlayerState.Paused) {
                reporter.State = PlayerState.Running;
                UpdateButtons();
                return;
            }
            // The local copy makes the thread run the Action read at click time, even if the
            // property changes later.
            Action action = Action;
            if (action == null) {
                return;
            }
            // Set before the thread starts, so a run that checks the reporter at once does not end
            // immediately.
            reporter.State = PlayerState.Running;
            UpdateButtons();
            Thread thread = new Thread(() => {
                try {
                    action();
                } finally {
                    // Runs whether the action returns or throws, and re-enables Start on the UI
                    // thread.
                    reporter.State = PlayerState.NotRunning;
                    try {
                        BeginInvoke((Action) UpdateButtons);
                    } catch (Exception) { }
                }
            }) {IsBackground = true, Name = "Biclustering"};
            thread.Start();
        }

        private void PauseButtonClick(object sender, EventArgs e) {
            reporter.State = PlayerState.Paused;
            UpdateButtons();
        }

        private void StopButtonClick(object sender, EventArgs e) {
            // Stop only changes the state; the thread ends when the run next checks the reporter.
            reporter.State = PlayerState.NotRunning;
            UpdateButtons();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            temperatureLabel = new Label {AutoSize = true, Location = new Point(12, 15), Text = "Temperature"};
            temperatureBox = new TextBox {Location = new Point(100, 12), Size = new Size(90, 20), TabIndex = 0, Text = "1"};
            setTemperatureButton = new Button {
                Location = new Point(196, 10), Size = new Size(75, 23), TabIndex = 1, Text = "Set", UseVisualStyleBackColor = true
            };
            setTemperatureButton.Click += SetTemperatureButtonClick;
            startButton = new Button {
                Location = new Point(12, 42), Size = new Size(75, 23), TabIndex = 2, Text = "Start", UseVisualStyleBackColor = true
            };
            startButton.Click += StartButtonClick;
            pauseButton = new Button {
                Location = new Point(104, 42), Size = new Size(75, 23), TabIndex = 3, Text = "Pause", UseVisualStyleBackColor = true
            };
            pauseButton.Click += PauseButtonClick;
            stopButton = new Button {
                Location = new Point(196, 42), Size = new Size(75, 23), TabIndex = 4, Text = "Stop", UseVisualStyleBackColor = true
            };
            stopButton.Click += StopButtonClick;
            stateLabel = new Label {AutoSize = true, Location = new Point(12, 75), Text = ""};
            SuspendLayout();
            Controls.AddRange(new Control[] {
                temperatureLabel, temperatureBox, setTemperatureButton, startButton, pauseButton, stopButton, stateLabel
            });
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(285, 100);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "AnnealingForm";
            Text = "Annealing";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
