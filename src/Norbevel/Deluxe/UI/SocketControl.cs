/*
 * Shows one socket as a tile: a number label on top, a SocketButton filling the middle, and
 * run-state and treatment labels below. The property setters pass state down to the SocketButton
 * and rewrite the label text from DeluxeStrings. For the run-state text, paused takes priority
 * over running. Clicks on the button are raised again as this control's Click. Selected recolours
 * the tile and its children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Norbevel.Deluxe.UI
{
    public class SocketControl : UserControl
    {
        private int _SocketNumber;
        private bool _Selected = false;
        private bool _IsConnected = false;
        private bool _IsRunning = false;
        private bool _IsPaused = false;
        private TimeSpan _RemainingTime = new TimeSpan();
        private TimeSpan _RemainingStepTime = new TimeSpan();
        private TimeSpan _RemainingCycleTime = new TimeSpan();
        private string _PanelName;
        /// <summary>
        /// A null value shows the no-treatment text and turns IsRunning off.
        /// </summary>
        private MainForm.Treatment? _Treatment;
        private Color _BackgroundColor = Color.Empty;

        private Label TreatmentLabel;
        private Label SocketNumberLabel;
        private Label RunStateLabel;
        private Label CurrentModeLabel;
        private SocketButton socketButton;
        private IContainer components = null;


        public SocketControl()
        {
            InitializeComponent();
        }

        public int SocketNumber
        {
            get { return _SocketNumber; }
            set
            {
                _SocketNumber = value;
                // The localized format string receives the socket number as argument {0}.
                this.SocketNumberLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Number), value);
            }
        }

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;

                // Selected uses dark blue with white text. Unselected returns to the designer's
                // default blue-gray with black text.
                if (value)
                {
                    this.BackColor = Color.FromArgb(76, 100, 127);
                    this.ForeColor = Color.White;

                }
                else
                {
                    this.BackColor = Color.FromArgb(119, 145, 170);
                    this.ForeColor = Color.Black;
                }

                // The back colour is applied to every nested control, but the fore colour only to
                // direct children, because recursive is false.
                SetBackColor(this.Controls, this.BackColor);
                SetForeColor(this.Controls, this.ForeColor, false);
            }
        }

        public bool IsConnected
        {
            get { return _IsConnected; }
            set
            {
                _IsConnected = value;
                this.socketButton.IsConnected = _IsConnected;
            }
        }

        public bool IsRunning
        {
            get { return _IsRunning; }
            set
            {
                _IsRunning = value;
                this.socketButton.IsRunning = _IsRunning;

                // Paused takes priority here too, as in the IsPaused and RemainingTime setters.
                if (IsPaused)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Paused), FormatTimespan(_RemainingTime));
                else if (value)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Running), FormatTimespan(_RemainingTime));
                else
                    this.RunStateLabel.Text = string.Empty;

            }
        }

        public bool IsPaused
        {
            get { return _IsPaused; }
            set
            {
                _IsPaused = value;
                this.socketButton.IsPaused = _IsPaused;

                // On unpausing, the label shows running or is cleared, depending on IsRunning.
                if (value)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Paused), FormatTimespan(_RemainingTime));
                else if (IsRunning)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Running), FormatTimespan(_RemainingTime));
                else
                    this.RunStateLabel.Text = string.Empty;
            }
        }

        public TimeSpan RemainingTime
        {
            get { return _RemainingTime; }
            set
            {
                _RemainingTime = value;

                // Each update rewrites the label, so the time shown follows RemainingTime as it is
                // set.
                if (IsPaused)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Paused), FormatTimespan(_RemainingTime));
                else if (IsRunning)
                    this.RunStateLabel.Text = String.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_Running), FormatTimespan(_RemainingTime));
                else
                    this.RunStateLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// This value and RemainingCycleTime are only stored and are not displayed.
        /// </summary>
        public TimeSpan RemainingStepTime
        {
            get { return _RemainingStepTime; }
            set { _RemainingStepTime = value; }
        }

        public TimeSpan RemainingCycleTime
        {
            get { return _RemainingCycleTime; }
            set { _RemainingCycleTime = value; }
        }

        public string PanelName
        {
            get { return _PanelName; }
            set
            {
                // The value is passed on only when it changes, which avoids the button
                // re-measuring and repainting for no reason.
                if (_PanelName != value)
                {
                    _PanelName = value;
                    socketButton.PanelName = value;
                }
            }
        }

        public MainForm.Treatment? Treatment
        {
            get { return _Treatment; }
            set
            {
                _Treatment = value;

                if (value.HasValue)
                {
                    this.TreatmentLabel.Text = value.Value.Name;
                }
                else
                {
                    TreatmentLabel.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Socket_NoTreatments);
                    // This goes through the IsRunning setter, so the button stops showing running.
                    // The label is cleared unless IsPaused is set.
                    this.IsRunning = false;
                }
            }
        }

        /// <summary>
        /// Setting this changes BackColor only. Selected later overwrites BackColor without
        /// updating this stored value.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _BackgroundColor;
            }

            set
            {
                _BackgroundColor = value;
                this.BackColor = value;

                this.Refresh();
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Mirrors Enabled onto the button so that it draws in gray when disabled.
            this.socketButton.Enabled = this.Enabled;
        }

        private void socketButton_Click(object sender, EventArgs e)
        {
            // Raised again so that handlers attached to the tile's Click receive clicks made on
            // the button.
            this.OnClick(e);
        }

        // *********************************************
        // Find all the controls in the form and change
        // the back color
        // *********************************************
        private static void SetBackColor(Control.ControlCollection controls, Color newColor)
        {
            // Recurses into child collections, so all descendants get the new colour.
            foreach (Control ctrl in controls)
            {
                ctrl.BackColor = newColor;
                if (ctrl.Controls != null && ctrl.Controls.Count > 0)
                    SetBackColor(ctrl.Controls, newColor);
            }
        }

        // *********************************************
        // Find all the controls in the form and change
        // the foreground color
        // *********************************************
        private void SetForeColor(Control.ControlCollection controls, Color newColor, bool recursive)
        {
            foreach (Control ctrl in controls)
            {
                ctrl.ForeColor = newColor;
                if (recursive && ctrl.Controls != null && ctrl.Controls.Count > 0)
                    SetForeColor(ctrl.Controls, newColor, recursive);
            }
        }

        private static string FormatTimespan(TimeSpan timeSpan)
        {
            // The days part is dropped and minutes are not padded. For example, 1 h 5 min 7 s
            // gives "1:5:07", 12 min 3 s gives "12:03", and 25 h gives "1:0:00".
            return String.Format("{0}{1}:{2:00}", (timeSpan.Hours > 0) ? timeSpan.Hours + ":" : "", timeSpan.Minutes, timeSpan.Seconds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WinForms docks controls starting from the last one added, so adding socketButton first
        /// lets its Fill take the space left by the top and bottom labels. CurrentModeLabel gets
        /// only a name and empty text.
        /// </summary>
        private void InitializeComponent()
        {
            this.TreatmentLabel = new Label();
            this.SocketNumberLabel = new Label();
            this.RunStateLabel = new Label();
            this.CurrentModeLabel = new Label();
            this.socketButton = new SocketButton();
            this.SuspendLayout();
            // 
            // TreatmentLabel
            // 
            this.TreatmentLabel.Dock = DockStyle.Bottom;
            this.TreatmentLabel.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.TreatmentLabel.ForeColor = Color.Black;
            this.TreatmentLabel.BackColor = Color.FromArgb(119, 145, 170);
            this.TreatmentLabel.Location = new Point(0, 137);
            this.TreatmentLabel.Name = "TreatmentLabel";
            this.TreatmentLabel.Size = new Size(115, 20);
            this.TreatmentLabel.Text = "Treatment";
            this.TreatmentLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // SocketNumberLabel
            // 
            this.SocketNumberLabel.Dock = DockStyle.Top;
            this.SocketNumberLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.SocketNumberLabel.ForeColor = Color.Black;
            this.SocketNumberLabel.BackColor = Color.FromArgb(119, 145, 170);
            this.SocketNumberLabel.Location = new Point(0, 0);
            this.SocketNumberLabel.Name = "SocketNumberLabel";
            this.SocketNumberLabel.Size = new Size(115, 20);
            this.SocketNumberLabel.Text = "Socket #";
            this.SocketNumberLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // RunStateLabel
            // 
            this.RunStateLabel.Dock = DockStyle.Bottom;
            this.RunStateLabel.Font = new Font("Arial", 10F, FontStyle.Italic);
            this.RunStateLabel.ForeColor = Color.Black;
            this.RunStateLabel.BackColor = Color.FromArgb(119, 145, 170);
            this.RunStateLabel.Location = new Point(0, 117);
            this.RunStateLabel.Name = "RunStateLabel";
            this.RunStateLabel.Size = new Size(115, 20);
            this.RunStateLabel.Text = "Run State";
            this.RunStateLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // CurrentModeLabel
            // 
            this.CurrentModeLabel.Name = "CurrentModeLabel";
            this.CurrentModeLabel.Text = "";
            // 
            // socketButton
            // 
            this.socketButton.BackColor = Color.FromArgb(119, 145, 170);
            this.socketButton.Dock = DockStyle.Fill;
            this.socketButton.IsConnected = false;
            this.socketButton.IsPaused = false;
            this.socketButton.IsRunning = false;
            this.socketButton.Location = new Point(0, 20);
            this.socketButton.Name = "socketButton";
            this.socketButton.PanelName = null;
            this.socketButton.Size = new Size(115, 97);
            this.socketButton.TabIndex = 3;
            this.socketButton.Click += new EventHandler(this.socketButton_Click);
            // 
            // SocketControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(119, 145, 170);
            this.Controls.Add(this.socketButton);
            this.Controls.Add(this.RunStateLabel);
            this.Controls.Add(this.SocketNumberLabel);
            this.Controls.Add(this.TreatmentLabel);
            this.Controls.Add(this.CurrentModeLabel);
            this.Name = "SocketControl";
            this.Size = new Size(115, 157);
            this.ResumeLayout(false);
        }
    }
}
