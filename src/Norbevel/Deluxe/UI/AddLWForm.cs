/*
 * Edits the last step of a treatment program (power percent, frequency, duration) and the
 * program's cycle count on a touch dialog. Assigning Program copies those values into the value
 * buttons' Tag properties and captions. Each button click opens one shared keypad, created when
 * the form loads, and writes the clamped entry back into that Tag. Start parses the Tags into the
 * step and the program, sets DialogResult to OK and hides the form. Program must be assigned
 * before Start is pressed, and the keypad exists only after Load has run.
 */
namespace Norbevel.Deluxe.UI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Norbevel.Deluxe.HW;

	public class AddLWForm : System.Windows.Forms.Form
	{

		#region Private variables
		
		/// <summary>
		/// Keypad dialog reused for every value prompt; it is owned by this form and centred over
		/// it in the Load handler.
		/// </summary>
		private LanraTec.Keypad _kpd;

		/// <summary>
		/// Backing store for Program; assigning this field directly skips UpdateUI, so the buttons
		/// would keep stale values.
		/// </summary>
		public MainForm.Treatment _Program;

		#endregion

		#region Windows components

		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Label PowerLabel;
		private System.Windows.Forms.Label FreqLabel;
		private System.Windows.Forms.Label TimeLabel;
		private System.Windows.Forms.Label LED1Label;
		private System.Windows.Forms.Label LED2Label;
		private System.Windows.Forms.Button Power1Button;
		private System.Windows.Forms.Button Power2Button;
		private System.Windows.Forms.Button Freq1Button;
		private System.Windows.Forms.Button Freq2Button;
		private System.Windows.Forms.Button Time1Button;
		private System.Windows.Forms.Button Time2Button;
		private System.Windows.Forms.Button CyclesButton;
		private System.Windows.Forms.Label CycleLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructors
		public AddLWForm()
		{
			InitializeComponent();
			
			// The screen is operated by touch, so the pointer is hidden while this dialog exists;
			// Dispose shows it again.
			Cursor.Hide();

			// Load localized strings into UI controls.
			LED1Label.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_LED1Row);
			LED2Label.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_LED2Row);
			PowerLabel.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_PowerColumn);
			FreqLabel.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_FrequencyColumn);
			TimeLabel.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_DurationColumn);
			CycleLabel.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_CyclesLabel);
			StartButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_Start);
			CancelButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_Cancel);
		
		}

		#endregion

		#region Public properties

		public MainForm.Treatment Program
		{
			get
			{
				return _Program;
			}
			set
			{
				_Program = value;
				// Refreshes every button from the new program, so keypad entries made for an
				// earlier program are discarded.
				UpdateUI(_Program);
			}
		}

		#endregion
        
		#region Event Handlers - Form

		private void AddLWForm_Load(object sender, System.EventArgs e)
		{
			_kpd = new LanraTec.Keypad();
			_kpd.Owner = this;
			Point pos = new Point();
			// Centres the keypad over the dialog: with a form width of 509 and a keypad width of
			// 300, it sits (509 - 300) / 2 = 104 pixels right of the form's left edge.
			pos.X = Location.X + (Width - _kpd.Width) / 2;
			pos.Y = Location.Y + (Height - _kpd.Height) / 2;
			_kpd.Location = pos;
			_kpd.PasswordMode = false;

		}

		#endregion

		#region UpdateUI

		private void UpdateUI(MainForm.Treatment prog)
		{
			// Set widget visibility.
			LED1Label.Visible = false;
			// Every row widget starts hidden; only the first row is shown again below, and only
			// when the program has a step.
			Power1Button.Visible = false;
			Freq1Button.Visible = false;
			Time1Button.Visible = false;
			LED2Label.Visible = false;
			Power2Button.Visible = false;
			Freq2Button.Visible = false;
			Time2Button.Visible = false;

			// Set title to treatment name.
			this.Text = string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_Title), prog.Name);

			// With no steps, only the title and cycle count are filled in, and Start then saves
			// only the cycle count.
			if (prog.Steps.Count > 0)
			{
				Console.WriteLine("This program has {0} steps", prog.Steps.Count);

				// Set properties of last treatment step.
				int lastIndex = prog.Steps.Count - 1;
				MainForm.TreatmentStep step = prog.Steps[lastIndex];

				// Trim strips asterisks from both ends of the LED text, not from its middle.
				LED1Label.Text = step.getLEDText().Trim(new char[] { '*' });
				// Tags hold the editable values and captions are derived from them; Start reads
				// the Tags, never the captions.
				Power1Button.Tag = step.PowerPercent;
				Freq1Button.Tag = step.FrequencyHz;
				Time1Button.Tag = step.Duration;

				Power1Button.Text = string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_PowerButtonFormat), Power1Button.Tag);
				// Frequency is locked for blue steps, but its Tag still holds the step's
				// frequency, so Start writes that same value back.
				if (step.Blue)
				{
					Freq1Button.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_NA);
					Freq1Button.Enabled = false;
				}
				else
				{
					Freq1Button.Text = Freq1Button.Tag.ToString();
					Freq1Button.Enabled = true;
				}
				// Duration is in seconds; 125 seconds shows as "2:05".
				Time1Button.Text = FormatDuration(TimeSpan.FromSeconds(step.Duration));
				LED1Label.Visible = true;
				Power1Button.Visible = true;
				Freq1Button.Visible = true;
				Time1Button.Visible = true;
			}

			// The cast keeps the Tag in byte range, matching the byte.Parse that Start applies to
			// it.
			CyclesButton.Tag = (byte)prog.Cycles;
			CyclesButton.Text = CyclesButton.Tag.ToString();
		}

		#endregion
		

		#region Event Handlers - Buttons

        private void StartButton_Click(object sender, System.EventArgs e)
        {
            Console.WriteLine("CustomTreatmentForm.cs Line 129: Starting custom treatment:");
           

            if (_Program.Steps.Count > 0)
            {
                Console.WriteLine("This program has {0} steps.", _Program.Steps.Count);

                // Set properties of last treatment step.
                int lastIndex = _Program.Steps.Count - 1;
                MainForm.TreatmentStep step = _Program.Steps[lastIndex];
                // A Tag may hold an int (a clamped value) or a string (a keypad entry), so each is
                // turned into text and parsed rather than cast.
                step.PowerPercent = byte.Parse(Power1Button.Tag.ToString());
                Console.WriteLine("Power: " + step.PowerPercent);
                step.FrequencyHz = ushort.Parse(Freq1Button.Tag.ToString());
                Console.WriteLine("Frequency: " + step.FrequencyHz);
                step.Duration = int.Parse(Time1Button.Tag.ToString());
                Console.WriteLine("Duration: " + step.Duration);
                // Writing the step back keeps the list holding the edited values whether steps are
                // stored by value or by reference.
                _Program.Steps[lastIndex] = step;
            }
            
            _Program.Cycles = byte.Parse(CyclesButton.Tag.ToString());
            
            
            // Hiding rather than closing leaves the form and its Program readable by the caller
            // once ShowDialog returns.
            DialogResult = DialogResult.OK;
            Hide();
        }

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Hide();
		}

		private void CancelButton2_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Hide();
		}

		#endregion

        #region Custom Functions

		/// <summary>
		/// Prompts for a whole number, seeding the keypad with the current Tag. An unchanged, empty
		/// or cancelled entry leaves the Tag alone, and a non-numeric one makes int.Parse throw and
		/// returns without change. Out-of-range values are clamped: entering 150 for power (0 to
		/// 100) stores the int 100, while entering 42 stores the string "42".
		/// </summary>
		private void UpdateValue(Button button, string prompt, int minValue, int maxValue)
		{
			_kpd.Prompt = prompt;
			_kpd.Value = button.Tag.ToString();

			if (_kpd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(_kpd.Value) && _kpd.Value != button.Tag.ToString())
			{
				// Some complexity to ensure we don't allow non-numeric values to be
				// entered in the program, to ensure value is within valid range
				// and to constrain it to valid values if it must be constrained.
				int intVal;
				try
				{
					intVal = int.Parse(_kpd.Value);
				}
				catch (Exception)
				{
					return;
				}

				if (intVal < minValue) button.Tag = minValue;
				else if (intVal > maxValue) button.Tag = maxValue;
				else button.Tag = _kpd.Value;
			}
		}

		/// <summary>
		/// Asks for minutes, then seconds, each seeded from the current Tag in seconds, and stores
		/// minutes * 60 + seconds clamped to the range. For 2 minutes and 75 seconds the Tag
		/// becomes 195, since seconds are not limited to 59. Cancelling either prompt, or a parse
		/// failure, leaves the Tag unchanged.
		/// </summary>
		private void UpdateTimeValue(Button button, int minValue, int maxValue)
		{
			// Type in minutes, then seconds.
			_kpd.Prompt = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_Minutes);
			// Floor of TotalMinutes, so a Tag of 195 seconds seeds "3".
			_kpd.Value = Math.Floor(TimeSpan.FromSeconds((int)button.Tag).TotalMinutes).ToString();

			if (_kpd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(_kpd.Value))
			{
				try
				{
					int value = int.Parse(_kpd.Value) * 60;

					_kpd.Prompt = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.CustomTreatments_Seconds);
					// Only the seconds part, so a Tag of 195 seconds seeds "15".
					_kpd.Value = TimeSpan.FromSeconds((int)button.Tag).Seconds.ToString();

					if (_kpd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(_kpd.Value))
						value += int.Parse(_kpd.Value);
					else return;

					if (value < minValue) button.Tag = minValue;
					else if (value > maxValue) button.Tag = maxValue;
					else button.Tag = value;
				}
				catch
				{
				}
			}
		}

		private bool CheckAdminOverride(Button button)
		{
			// Hard-code admin password. Kill application if override is selected on UpdateValue dialog
			if (_kpd.Value == "<ADMIN_OVERRIDE_CODE>")
			{
				_kpd.Value = "";
				if (_kpd.ShowDialog() == DialogResult.OK &&
					!string.IsNullOrEmpty(_kpd.Value) && _kpd.Value != button.Tag.ToString())
				{
                    if(_kpd.Value == "<ADMIN_EXIT_CODE>")
                    {
						System.Windows.Forms.Application.Exit();
						DialogResult = DialogResult.Cancel;
						Hide();
                    }
				}

				// Whether or not user entered "kill" or hit cancel, dismiss dialog (updated by recognizing admin override above)
				return true;
			}
			return false;
		}

		private void PowerButton_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// Range 0 to 100 fits the byte that Start parses the power into.
			UpdateValue(button, PowerLabel.Text, 0, 100);
			button.Text = button.Tag.ToString() + " %";
		}

		private void FreqButton_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// The upper bound is ushort.MaxValue, so Start's ushort.Parse of this Tag stays in
			// range.
			UpdateValue(button, FreqLabel.Text, 0, ushort.MaxValue);
			button.Text = button.Tag.ToString();
		}

		private void TimeButton_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// Only the lower bound of zero effectively limits durations.
			UpdateTimeValue(button, 0, int.MaxValue);
			button.Text = FormatDuration(TimeSpan.FromSeconds((int)button.Tag));
		}

		private void CyclesButton_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// Range 0 to 255 fits the byte.Parse that Start applies to the cycle count.
			UpdateValue(button, CycleLabel.Text, 0, byte.MaxValue);
			button.Text = button.Tag.ToString();
		}

		private string FormatDuration(TimeSpan span)
		{
			// Minutes come from TotalMinutes, so durations past an hour keep counting minutes:
			// 3725 seconds shows as "62:05".
			return string.Format("{0}:{1:00}", Math.Floor(span.TotalMinutes), span.Seconds);
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Shows again the pointer that the constructor hid.
				Cursor.Show();
			}
			base.Dispose(disposing);
		}

		#endregion

        #region Designer generated code

        /// <summary>
        /// Buttons in the same column share one click handler, so the handlers take the button from
        /// sender; both rows and the LED labels start hidden until UpdateUI runs.
        /// </summary>
        private void InitializeComponent()
		{
			PowerLabel = new System.Windows.Forms.Label();
			FreqLabel = new System.Windows.Forms.Label();
			TimeLabel = new System.Windows.Forms.Label();
			LED1Label = new System.Windows.Forms.Label();
			LED2Label = new System.Windows.Forms.Label();
			CancelButton = new System.Windows.Forms.Button();
			Time2Button = new System.Windows.Forms.Button();
			Time1Button = new System.Windows.Forms.Button();
			Freq2Button = new System.Windows.Forms.Button();
			Freq1Button = new System.Windows.Forms.Button();
			Power2Button = new System.Windows.Forms.Button();
			Power1Button = new System.Windows.Forms.Button();
			StartButton = new System.Windows.Forms.Button();
			CyclesButton = new System.Windows.Forms.Button();
			CycleLabel = new System.Windows.Forms.Label();
			SuspendLayout();

			PowerLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			PowerLabel.ForeColor = System.Drawing.Color.Black;
			PowerLabel.BackColor = System.Drawing.Color.Transparent;
			PowerLabel.Location = new System.Drawing.Point(60, 36);
			PowerLabel.Name = "PowerLabel";
			PowerLabel.Size = new System.Drawing.Size(100, 24);
			PowerLabel.Text = "Power %";
			PowerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// FreqLabel
			//
			FreqLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			FreqLabel.ForeColor = System.Drawing.Color.Black;
            FreqLabel.BackColor = System.Drawing.Color.Transparent;
			FreqLabel.Location = new System.Drawing.Point(173, 36);
			FreqLabel.Name = "FreqLabel";
			FreqLabel.Size = new System.Drawing.Size(100, 24);
			FreqLabel.Text = "Freq (Hz)";
			FreqLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// TimeLabel
			//
			TimeLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			TimeLabel.ForeColor = System.Drawing.Color.Black;
            TimeLabel.BackColor = System.Drawing.Color.Transparent;
			TimeLabel.Location = new System.Drawing.Point(286, 36);
			TimeLabel.Name = "TimeLabel";
			TimeLabel.Size = new System.Drawing.Size(100, 24);
			TimeLabel.Text = "Duration";
			TimeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// LED1Label
			//
			LED1Label.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			LED1Label.ForeColor = System.Drawing.Color.Black;
            LED1Label.BackColor = System.Drawing.Color.Transparent;
			LED1Label.Location = new System.Drawing.Point(0, 60);
			LED1Label.Name = "LED1Label";
			LED1Label.Size = new System.Drawing.Size(55, 50);
			LED1Label.Text = "LED1";
			LED1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			LED1Label.Visible = false;
			//
			// LED2Label
			//
			LED2Label.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			LED2Label.ForeColor = System.Drawing.Color.Black;
            LED2Label.BackColor = System.Drawing.Color.Transparent;
			LED2Label.Location = new System.Drawing.Point(0, 120);
			LED2Label.Name = "LED2Label";
			LED2Label.Size = new System.Drawing.Size(55, 50);
			LED2Label.Text = "LED2";
			LED2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			LED2Label.Visible = false;
			//
			// CancelButton
			//
			CancelButton.BackgroundImage =    new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			CancelButton.Anchor =             System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			CancelButton.Font =               new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			CancelButton.ForeColor =          System.Drawing.Color.White;
			CancelButton.Location =           new System.Drawing.Point(173, 196);
			CancelButton.Name =               "CancelButton";
			CancelButton.Size =               new System.Drawing.Size(100, 50);
			CancelButton.FlatStyle =          System.Windows.Forms.FlatStyle.Flat;
			CancelButton.TabIndex =           10;
			CancelButton.Text =               "Cancel";
			CancelButton.Click +=             new System.EventHandler(CancelButton_Click);
			//
			// Time2Button
			//
			Time2Button.BackgroundImage =     new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Time2Button.Font =                new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Time2Button.ForeColor =           System.Drawing.Color.White;
			Time2Button.Location =            new System.Drawing.Point(286, 120);
			Time2Button.Name =                "Time2Button";
			Time2Button.Size =                new System.Drawing.Size(100, 50);
			Time2Button.FlatStyle =           System.Windows.Forms.FlatStyle.Flat;
			Time2Button.TabIndex =            10;
			Time2Button.Text =                "15";
			Time2Button.Visible =             false;
			Time2Button.Click +=              new System.EventHandler(TimeButton_Click);
			//
			// Time1Button
			//
			Time1Button.BackgroundImage =     new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Time1Button.Font =                new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Time1Button.ForeColor =           System.Drawing.Color.White;
			Time1Button.Location =            new System.Drawing.Point(286, 60);
			Time1Button.Name =                "Time1Button";
			Time1Button.Size =                new System.Drawing.Size(100, 50);
			Time1Button.FlatStyle =           System.Windows.Forms.FlatStyle.Flat;
			Time1Button.TabIndex =            10;
			Time1Button.Text =                "15";
			Time1Button.Visible =             false;
			Time1Button.Click +=              new System.EventHandler(TimeButton_Click);
			//
			// Freq2Button
			//
            Freq2Button.BackgroundImage =     new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Freq2Button.Font =                new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Freq2Button.ForeColor =           System.Drawing.Color.White;
			Freq2Button.Location =            new System.Drawing.Point(173, 120);
			Freq2Button.Name =                "Freq2Button";
			Freq2Button.Size =                new System.Drawing.Size(100, 50);
			Freq2Button.FlatStyle =           System.Windows.Forms.FlatStyle.Flat;
			Freq2Button.TabIndex =            10;
			Freq2Button.Text =                "10,000";
			Freq2Button.Visible =             false;
			Freq2Button.Click +=              new System.EventHandler(FreqButton_Click);
			//
			// Freq1Button
			//
           Freq1Button.BackgroundImage =     new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Freq1Button.Font =                new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Freq1Button.ForeColor =           System.Drawing.Color.White;
			Freq1Button.Location =            new System.Drawing.Point(173, 60);
			Freq1Button.Name =                "Freq1Button";
			Freq1Button.Size =                new System.Drawing.Size(100, 50);
			Freq1Button.FlatStyle =           System.Windows.Forms.FlatStyle.Flat;
			Freq1Button.TabIndex =            10;
			Freq1Button.Text =                "10,000";
			Freq1Button.Visible =             false;
			Freq1Button.Click +=              new System.EventHandler(FreqButton_Click);
			//
			// Power2Button
			//
			Power2Button.BackgroundImage =    new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Power2Button.Font =               new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Power2Button.ForeColor =          System.Drawing.Color.White;
			Power2Button.Location =           new System.Drawing.Point(60, 120);
			Power2Button.Name =               "Power2Button";
			Power2Button.Size =               new System.Drawing.Size(100, 50);
			Power2Button.FlatStyle =          System.Windows.Forms.FlatStyle.Flat;
			Power2Button.TabIndex =           10;
			Power2Button.Text =               "100%";
			Power2Button.Visible =            false;
			Power2Button.Click +=             new System.EventHandler(PowerButton_Click);
			//
			// Power1Button
			//
			Power1Button.BackgroundImage =    new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			Power1Button.Font =               new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			Power1Button.ForeColor =          System.Drawing.Color.White;
			Power1Button.Location =           new System.Drawing.Point(60, 60);
			Power1Button.Name =               "Power1Button";
			Power1Button.Size =               new System.Drawing.Size(100, 50);
			Power1Button.FlatStyle =          System.Windows.Forms.FlatStyle.Flat;
			Power1Button.TabIndex =           10;
			Power1Button.Text =               "100%";
			Power1Button.Visible =            false;
			Power1Button.Click +=             new System.EventHandler(PowerButton_Click);
			//
			// StartButton
			//
			StartButton.BackgroundImage =     new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			StartButton.Anchor =              System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			StartButton.Font =                new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			StartButton.ForeColor =           System.Drawing.Color.White;
			StartButton.Location =            new System.Drawing.Point(60, 196);
			StartButton.Name =                "StartButton";
			StartButton.Size =                new System.Drawing.Size(100, 50);
			StartButton.FlatStyle =           System.Windows.Forms.FlatStyle.Flat;
			StartButton.TabIndex =            10;
			StartButton.Text =                "Start";
			StartButton.Click +=              new System.EventHandler(StartButton_Click);
			//
			// CyclesButton
			//
			CyclesButton.BackgroundImage =    new Bitmap("/home/pi/Norbevel/graphics/buttons/button_100_50_grey.png");
			CyclesButton.Font =               new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			CyclesButton.ForeColor =          System.Drawing.Color.White;
			CyclesButton.Location =           new System.Drawing.Point(397, 60);
			CyclesButton.Name =               "CyclesButton";
			CyclesButton.Size =               new System.Drawing.Size(100, 50);
			CyclesButton.FlatStyle =          System.Windows.Forms.FlatStyle.Flat;
			CyclesButton.TabIndex =           10;
			CyclesButton.Text =               "1";
			CyclesButton.Click +=             new System.EventHandler(CyclesButton_Click);
			//
			// CycleLabel
			//
			CycleLabel.Font =                 new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			CycleLabel.ForeColor =            System.Drawing.Color.Black;
            CycleLabel.BackColor =            System.Drawing.Color.Transparent;
			CycleLabel.Location =             new System.Drawing.Point(397, 36);
			CycleLabel.Name =                 "CycleLabel";
			CycleLabel.Size =                 new System.Drawing.Size(100, 24);
			CycleLabel.Text =                 "Cycles";
			CycleLabel.TextAlign =            System.Drawing.ContentAlignment.TopCenter;
			//
			// AddLWForm
			//
			AutoScaleDimensions =             new System.Drawing.SizeF(96F, 96F);
			StartPosition =                   System.Windows.Forms.FormStartPosition.CenterScreen;	
			BackgroundImage =                 new Bitmap("/home/pi/Norbevel/graphics/dialog/dialogCustomTreatment.png");
			AutoScaleMode =                   System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScroll =                      true;
			BackColor =                       System.Drawing.SystemColors.Desktop;
			ClientSize =                      new System.Drawing.Size(509, 256);
			ControlBox =                      false;
			Controls.Add(this.LED2Label);
			Controls.Add(this.LED1Label);
			Controls.Add(this.CycleLabel);
			Controls.Add(this.TimeLabel);
			Controls.Add(this.FreqLabel);
			Controls.Add(this.PowerLabel);
			Controls.Add(this.CancelButton);
			Controls.Add(this.Time2Button);
			Controls.Add(this.CyclesButton);
			Controls.Add(this.Time1Button);
			Controls.Add(this.Freq2Button);
			Controls.Add(this.Freq1Button);
			Controls.Add(this.Power2Button);
			Controls.Add(this.Power1Button);
			Controls.Add(this.StartButton);
			Font =                            new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			ForeColor =                       System.Drawing.Color.White;
			MaximizeBox =                     false;
			MinimizeBox =                     false;
			Name =                            "AddLWForm";
			Text =                            "Customize Treatment";
			Load +=                           new System.EventHandler(AddLWForm_Load);
			ResumeLayout(false);
		}

		#endregion
	}
}
