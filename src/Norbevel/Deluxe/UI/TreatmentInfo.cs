/*
 * Displays the selected treatment: its name, total run time or time remaining, a cycle counter, a
 * progress bar and a strip of labels, one per step. Callers set Treatment, IsRunning, IsPaused,
 * CurrentCycle, CurrentStep and the three remaining-time properties, then call Reset after loading
 * a treatment and Update on each refresh. Reset rebuilds the strip through BuildStepDisplay, which
 * records each shown step's label in _StepLabels, keyed by step index, and stores a format pattern
 * in the label's Tag. Update later rewrites only the text of those labels, using the patterns.
 * Pause steps set isPausedTreatment and totalPausedLength, and Update subtracts that pause time
 * from the program time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norbevel.Deluxe.UI
{
    public class TreatmentInfo : UserControl
    {
        #region [Private members]
        /// <summary>
        /// BuildStepDisplay sets this to 1 when a step's LED text is "Pause" and its duration is
        /// nonzero. Reset sets it back to 0 before rebuilding. Update treats 0 as meaning there is
        /// no pause time to subtract.
        /// </summary>
        public int isPausedTreatment = 0;
        /// <summary>
        /// Seconds of pause across all cycles: the pause step's duration times Cycles, e.g. 30 s ×
        /// 3 cycles = 90. When several pause steps have labels, the last one processed sets the
        /// value.
        /// </summary>
        public int totalPausedLength = 0;
        /// <summary>
        /// Keys are indices into Treatment.Steps. A step that gets no label (LED text "---" or zero
        /// duration) has no entry, so the keys can have gaps.
        /// </summary>
        private Dictionary<int, Label> _StepLabels = new Dictionary<int, Label>(3);
        /// <summary>
        /// Holds whether the current step was under 60 s remaining at the last Update, so the
        /// threshold branches run only when that state changes.
        /// </summary>
        private bool _isLessThan60 = false;
        /// <summary>
        /// BuildStepDisplay compares this with "TLi" to decide how steps are named.
        /// </summary>
        public string currentMode;
        #endregion

        #region [Constructor]
        /// <summary>
        /// Initializes a new instance of the TreatmentInfo class.
        /// </summary>
		public TreatmentInfo() {
            InitializeComponent();
        }
        #endregion

        #region [Public member wrappers]
        /// <summary>
        /// Gets or sets the background color for the control.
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
                // The colour is applied to the control itself and then to every nested child,
                // followed by a repaint.
                this.BackColor = value;
                SetBackColor(this.Controls, value);
                this.Refresh();
            }
        }
        private Color _BackgroundColor = Color.Transparent;

        /// <summary>
        /// Gets or sets the foreground color.
        /// </summary>
        public Color ForegroundColor
        {
            get
            {
                return _ForegroundColor;
            }
            set
            {
                _ForegroundColor = value;
                // Mirrors the BackgroundColor setter, but for the foreground colour.
                this.ForeColor = value;
                SetForeColor(this.Controls, value);
                this.Refresh();
            }
        }
        private Color _ForegroundColor = Color.Transparent;

        /// <summary>
        /// Gets or sets the treatment.
        /// </summary>
        public MainForm.Treatment? Treatment
        {
            get { return _Treatment; }
            set { _Treatment = value; }
        }
        private MainForm.Treatment? _Treatment = null;
        /// <summary>
        ///  Gets or sets the boolean status IsRunning.
        /// </summary>
        public bool IsRunning
        {
            get { return _IsRunning; }
            set { _IsRunning = value; }
        }
        private bool _IsRunning = false;
        /// <summary>
        /// Gets or sets the boolean status IsPaused.
        /// </summary>
        public bool IsPaused
        {
            get { return _IsPaused; }
            set { _IsPaused = value; }
        }
        private bool _IsPaused = false;
		/// <summary>
        /// Gets or sets the current cycle.
        /// </summary>
        public int CurrentCycle
        {
            get { return _CurrentCycle; }
            set { _CurrentCycle = value; }
        }
        private int _CurrentCycle = 0;
		/// <summary>
        /// Gets or sets the current step.
        /// </summary>
        public int CurrentStep
        {
            get { return _CurrentStep; }
            set { _CurrentStep = value; }
        }
        private int _CurrentStep = 0;
		/// <summary>
        /// Gets or sets the remaining time for the treatment.
        /// </summary>
        public TimeSpan RemainingTime
        {
            get { return _RemainingTime; }
            set { _RemainingTime = value; }
        }
        private TimeSpan _RemainingTime;
		/// <summary>
        /// Gets or sets the remaining time for the step.
        /// </summary>
        public TimeSpan RemainingStepTime
        {
            get { return _RemainingStepTime; }
            set { _RemainingStepTime = value; }
        }
        private TimeSpan _RemainingStepTime;
		/// <summary>
        /// Gets or sets the remaining time for the cycle.
        /// </summary>
        public TimeSpan RemainingCycleTime
        {
            get { return _RemainingCycleTime; }
            set { _RemainingCycleTime = value; }
        }
        private TimeSpan _RemainingCycleTime;
        #endregion

        #region [Private Control Logic]

        /// <summary>
        /// Depth-first recursion, so controls inside panels get the colour too, not just direct
        /// children.
        /// </summary>
        private static void SetForeColor(
            Control.ControlCollection controls,
            Color newColor)
        {
            foreach (Control control in controls)
            {
                control.ForeColor = newColor;

                if (control.Controls != null && control.Controls.Count > 0)
                    SetForeColor(control.Controls, newColor);
            }
        }

        private static void SetBackColor(
            Control.ControlCollection controls,
            Color newColor)
        {
            foreach (Control control in controls)
            {
                control.BackColor = newColor;

                if (control.Controls != null && control.Controls.Count > 0)
                    SetBackColor(control.Controls, newColor);
            }
        }
        #endregion

        #region [Public Methods]
		/// <summary>
        ///  Resets the display, useful when a treatment has just been loaded.
        /// </summary>
        public void Reset() {
            // With no treatment selected, the view shows the localized no-selection text and
            // clears the time text. It hides the progress bar and cycle display and drops all step
            // labels.
            if ( this.Treatment == null )
            {
                NameDisplay.Text = DeluxeStrings.GetLocalizedString( DeluxeStrings.Strings.Main_NoSelection );
                TreatmentTimeDisplay.Text = "";
                TotalProgress.Visible = false;
                TotalProgress.Value = 0;
                TotalProgress.Maximum = 1000;
                CycleTimeDisplay.Visible = false;
                TimesPanel.Controls.Clear();
            }
            else
            {
                // Cleared before BuildStepDisplay runs, so the flag reflects only the newly loaded
                // treatment.
                isPausedTreatment = 0;
                // An asterisk is appended to the name when IsCustomizeable returns true.
                NameDisplay.Text = string.Format ("{0}{1}", Treatment.Value.Name, !Treatment.Value.IsCustomizeable() ? "" : "*");
                TotalProgress.Value = 0;
                // The progress bar counts seconds, and its Maximum is the full program time. While
                // running, Value is elapsed time: total minus remaining, floored at 0. For
                // example, 600 − 450 gives 150.
                TotalProgress.Maximum = Treatment.Value.calculateProgramTime();
                if ( !this.IsRunning )
                    TotalProgress.Visible = false;
                else
                    TotalProgress.Value = Math.Max(Treatment.Value.calculateProgramTime() - (int)RemainingTime.TotalSeconds, 0);
                CycleTimeDisplay.Visible = true;
                BuildStepDisplay();
                // Fills in the time text, the cycle text and the step labels, now that the labels
                // exist.
                this.Update();
            }
        }
		/// <summary>
        ///  Updates the step information.
        /// </summary>
        public void BuildStepDisplay()
        {
            TimesPanel.BackColor = Color.Transparent;
            // Clear only removes the labels, so they and the fonts made for them are disposed.
            foreach (Control old in TimesPanel.Controls.Cast<Control>().ToArray())
            {
                old.Font.Dispose();
                old.Dispose();
            }
            TimesPanel.Controls.Clear();

            //Cycle Label
            {
                // Each label is docked Left and brought to the front after it is added, so each
                // new label sits to the right of the previous one. The cycle label therefore comes
                // first.
                Label stepLabel = new Label();
                stepLabel.Name = "CycleLabel";
                stepLabel.ForeColor = this.ForeColor;
                stepLabel.BackColor = Color.Transparent;
                stepLabel.Font = new Font("Arial", 12.0f, FontStyle.Bold);
                stepLabel.Width = 105;
                // Reads Treatment.Value, so a treatment must be set; Reset calls this only in that
                // case.
                stepLabel.Text = string.Format (DeluxeStrings.GetLocalizedString ( DeluxeStrings.Strings.Treatment_Cycles ), Treatment.Value.Cycles );
                stepLabel.Dock = DockStyle.Left;
                TimesPanel.Controls.Add(stepLabel);
                stepLabel.BringToFront();
            }

            // Emptied here so indices from the previously loaded treatment do not survive; Update
            // touches only the indices added below.
            _StepLabels.Clear();

            // Without a step list, only the cycle label is shown.
            if ( Treatment.Value.Steps == null )
				return;
            			
            for (int i = 0; i < Treatment.Value.Steps.Count; i++)
            {
                MainForm.TreatmentStep stepData = Treatment.Value.Steps[i];


                string label = stepData.getLEDText();
				
				if (label == "Pause" && stepData.Duration != 0){
					isPausedTreatment = 1;
					Console.WriteLine("Treatment has a pause step!");
				}
				
                // A step with LED text "---" or zero duration gets no label and no _StepLabels
                // entry.
                if (label != "---" && stepData.Duration != 0)
                {
                    Label stepLabel = new Label();
                    stepLabel.Name = "StepLabel" + i;
                    stepLabel.ForeColor = this.ForeColor;
                    stepLabel.BackColor = Color.Transparent;
                    stepLabel.Font = new Font("Arial", 12.0f, FontStyle.Bold);
                    stepLabel.Width = 145;
                    string stepName;
                    // In "TLi" mode, CustomName 1 or 2 forces one of two fixed names. With
                    // CustomName 0, the LED texts BLUE and RED map to those same two names. Every
                    // other case shows the LED text.
                    if (currentMode == "TLi" && label == "BLUE" && stepData.CustomName == 0) stepName = "Infusion";
                    else if (currentMode == "TLi" && label == "RED" && stepData.CustomName == 0) stepName = "Norbevel";
                    else if (currentMode == "TLi" && stepData.CustomName == 1) stepName = "Norbevel";
                    else if (currentMode == "TLi" && stepData.CustomName == 2) stepName = "Infusion";
                    else stepName = label;
					
					if (label == "Pause") {
						totalPausedLength = stepData.Duration * Treatment.Value.Cycles;
					}
                    // The Tag holds the name plus a {0} placeholder, so Update can reformat the
                    // time without rebuilding the name. For example, "RED: {0}" with 150 s becomes
                    // "RED: 02:30".
                    stepLabel.Tag = stepName + ": {0}";
                    stepLabel.Text = string.Format(stepLabel.Tag.ToString(), FormatTimespan(TimeSpan.FromSeconds(stepData.Duration)));

                    stepLabel.Dock = DockStyle.Left;

                    _StepLabels.Add(i, stepLabel);
                    TimesPanel.Controls.Add(stepLabel);
                    stepLabel.BringToFront();
                }
            }
        }

        /// <summary>
        ///  Updates the remaining time display.
        /// </summary>
        public void Update()
        {
            // Without a treatment there is nothing to refresh; Reset handles the empty display.
            if (Treatment == null) return;

            try
            {
				string treatmentTime;
				string cycleTime;
				
				
                if ( !IsRunning ) 
                {
                    if (isPausedTreatment == 0) totalPausedLength = 0;
                    // When idle, shows the program time minus the pause time, e.g. 900 − 90 = 810
                    // s, displayed as "13:30".
                    TimeSpan duration = TimeSpan.FromSeconds(Treatment.Value.calculateProgramTime() - totalPausedLength);
                    treatmentTime = string.Format (DeluxeStrings.GetLocalizedString ( DeluxeStrings.Strings.Treatment_RunTime ), FormatTimespan (duration));
                    cycleTime = "";
                    TotalProgress.Visible = false;
                    TotalProgress.Value = 0;
                    TimesPanel.BackColor = Color.Transparent;
                }
                else 
                {
					if (isPausedTreatment == 0) totalPausedLength = 0;
                    // While running, shows the remaining time, plus the localized paused text in
                    // parentheses whenever IsPaused is true.
                    treatmentTime = string.Format (DeluxeStrings.GetLocalizedString ( DeluxeStrings.Strings.Treatment_TimeRemaining ), FormatTimespan(RemainingTime)) + (!IsPaused ? "" : string.Format(" ({0})",DeluxeStrings.GetLocalizedString (DeluxeStrings.Strings.Treatment_Paused) ));
                    cycleTime = string.Format ( DeluxeStrings.GetLocalizedString ( DeluxeStrings.Strings.Treatment_CyclesXofY),CurrentCycle, Treatment.Value.Cycles );
                    if ( TotalProgress.Visible == false )
                        TotalProgress.Visible = true;
                    // Elapsed seconds equal program time minus pause time minus remaining, e.g.
                    // 900 − 90 − 600 = 210. The result is clamped to the bar's Minimum–Maximum
                    // range, because ProgressBar.Value throws ArgumentOutOfRangeException outside
                    // it.
                    TotalProgress.Value = Math.Min(Math.Max(Treatment.Value.calculateProgramTime() - totalPausedLength - (int)RemainingTime.TotalSeconds, TotalProgress.Minimum), TotalProgress.Maximum);
                }

                if (TreatmentTimeDisplay.Text != treatmentTime)
                    TreatmentTimeDisplay.Text = treatmentTime;

                if (CycleTimeDisplay.Text != cycleTime)
                    CycleTimeDisplay.Text = cycleTime;

                //
                // update the steps
                //
                if (Treatment.Value.Steps == null || Treatment.Value.Steps.Count == 0)
                    return;

                // Only indices that have a label are updated. While running, the current step
                // counts down; every other step shows its full duration.
                for (int i = 0; i < Treatment.Value.Steps.Count; i++)
                {
                    if (_StepLabels.ContainsKey(i))
                    {
                        if (IsRunning && i == CurrentStep)
                        {
                            _StepLabels[i].Text = string.Format(_StepLabels[i].Tag.ToString(), FormatTimespan(RemainingStepTime));

                            // The flag flips only when the step's remaining time crosses 60 s in
                            // either direction. Both branches set the panel to Transparent.
                            if (RemainingStepTime.TotalSeconds < 60 && !_isLessThan60)
                            {
                                _isLessThan60 = true;
                                TimesPanel.BackColor = Color.Transparent;
                            }
                            else if (RemainingStepTime.TotalSeconds >= 60 && _isLessThan60)
                            {
                                _isLessThan60 = false;
                                TimesPanel.BackColor = Color.Transparent;
                            }
                        }
                        else
                            _StepLabels[i].Text = string.Format(_StepLabels[i].Tag.ToString(), FormatTimespan(TimeSpan.FromSeconds(Treatment.Value.Steps[i].Duration)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while refreshing goes to Program.DisplayException and does
                // not propagate to the caller.
                Program.DisplayException(ex);
            }
        }

        private static string FormatTimespan(TimeSpan timeSpan) {
            // Minutes are taken from TotalMinutes, so hours roll into the minute count: 3725 s
            // shows as "62:05". Seconds supplies the 0–59 remainder.
            return string.Format("{0:00}:{1:00}", Math.Floor(timeSpan.TotalMinutes), timeSpan.Seconds);
        }
        #endregion

        #region [Windows Form Designer generated code]
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() {
			this.NameDisplay = new System.Windows.Forms.RichTextBox();
			this.TimesPanel = new System.Windows.Forms.Panel();
			this.TreatmentTimeDisplay = new System.Windows.Forms.Label();
			this.CycleTimeDisplay = new System.Windows.Forms.Label();
			this.TotalProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// NameDisplay
			// 
			this.NameDisplay.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.NameDisplay.Location = new System.Drawing.Point(2, 0);
			this.NameDisplay.Name = "NameDisplay";
			this.NameDisplay.BorderStyle = BorderStyle.None;
			this.NameDisplay.Size = new System.Drawing.Size(540, 75);
			// 
			// TimesPanel
			// 
			this.TimesPanel.BackColor = System.Drawing.Color.Transparent;
			this.TimesPanel.ForeColor = System.Drawing.Color.Black;
			this.TimesPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.TimesPanel.Location = new System.Drawing.Point(2, 180);
			this.TimesPanel.Name = "TimesPanel";
			this.TimesPanel.Size = new System.Drawing.Size(540, 24);
			// 
			// TreatmentTimeDisplay
			// 
			this.TreatmentTimeDisplay.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.TreatmentTimeDisplay.ForeColor = System.Drawing.Color.Black;
			this.TreatmentTimeDisplay.BackColor = System.Drawing.Color.Transparent;
			this.TreatmentTimeDisplay.Location = new System.Drawing.Point(2, 76);
			this.TreatmentTimeDisplay.Name = "TreatmentTimeDisplay";
			this.TreatmentTimeDisplay.Size = new System.Drawing.Size(540, 37);
			// 
			// CycleTimeDisplay
			// 
			this.CycleTimeDisplay.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
			this.CycleTimeDisplay.ForeColor = System.Drawing.Color.Black;
			this.CycleTimeDisplay.BackColor = System.Drawing.Color.Transparent;
			this.CycleTimeDisplay.Location = new System.Drawing.Point(2, 113);
			this.CycleTimeDisplay.Name = "CycleTimeDisplay";
			this.CycleTimeDisplay.Size = new System.Drawing.Size(540, 37);
			// 
			// TotalProgress
			// 
			this.TotalProgress.Location = new System.Drawing.Point(2, 152);
			this.TotalProgress.ForeColor = System.Drawing.Color.Black;
			this.TotalProgress.Name = "TotalProgress";
			this.TotalProgress.Size = new System.Drawing.Size(540, 50);
			this.TotalProgress.Visible = false;
			// 
			// TreatmentInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.TotalProgress);
			this.Controls.Add(this.CycleTimeDisplay);
			this.Controls.Add(this.TimesPanel);
			this.Controls.Add(this.TreatmentTimeDisplay);
			this.Controls.Add(this.NameDisplay);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.ForeColor = Color.White;
			this.Name = "TreatmentInfo";
			this.Size = new System.Drawing.Size(544, 235);
			this.ResumeLayout(false);
		}
		private RichTextBox NameDisplay;
		private Panel TimesPanel;
		private Label TreatmentTimeDisplay;
		private Label CycleTimeDisplay;
		private ProgressBar TotalProgress;
		/// <summary>
		/// Never assigned, so it stays null and Dispose skips disposing it.
		/// </summary>
		private IContainer components = null;
        #endregion
	}
}
