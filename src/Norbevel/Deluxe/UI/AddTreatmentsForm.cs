/*
 * Shows a hardware code and collects a numeric unlock code on a touch screen with the cursor
 * hidden. The caller sets HardwareCode, which also fills its label, then shows the form. On load a
 * Keypad is created and centred over the form, and the labels get localized text. Pressing the
 * unlock button opens the keypad through UpdateValue, which keeps the entry in the button's Tag
 * and shows it as the button text. OK copies that Tag into UnlockCode and Cancel just returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Norbevel.Shell;
using Norbevel;
using LanraTec;

namespace Norbevel.Deluxe.UI {
	public class AddTreatmentsForm : Form {
		private System.ComponentModel.IContainer components = null;
		private Keypad _kpd;
		private Button OkButton;
		private Button CancelButton;
		private Label HardwareCodeLabel;
		private Label HardwareLabel;
		private Label UnlockLabel;
		private Button UnlockButton;
		public string _unlockCode;
		public string _hardwareCode;

		public AddTreatmentsForm() {
			InitializeComponent();
			Cursor.Hide();
		}

		public string UnlockCode {
			get { return (_unlockCode); }
			set { _unlockCode = value; }
		}

		public string HardwareCode {
			get { return (_hardwareCode); }
			// The setter writes to the label, so it needs InitializeComponent, which the
			// constructor runs first.
			set { _hardwareCode = value; HardwareCodeLabel.Text = value; }
		}

		private void AddTreatmentsForm_Load(object sender, System.EventArgs e)
		{
			this._kpd = new Keypad();
			this._kpd.Owner = this;
			Point p = new Point();
			// Centres the keypad over the form: with the form at X 100, 400 wide, and a 300-wide
			// keypad, X is 100 + 50 = 150.
			p.X = Location.X + ((this.Width - this._kpd.Width) / 2);
			p.Y = Location.Y + ((this.Height - this._kpd.Height) / 2);
			this._kpd.Location = p;
			this._kpd.PasswordMode = false;
			this.Text			= DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.AddTreatments_Title);
			this.HardwareLabel.Text	= DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.AddTreatments_CodeLabel);
			this.UnlockLabel.Text		= DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.AddTreatments_UnlockLabel);
			this.UnlockButton.Text	= DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.AddTreatments_UnlockButton);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Tag stays null until the keypad has been opened for this button.
			if (this.UnlockButton.Tag == null || this.UnlockButton.Text == "Enter Unlock Code") {
				CustomDialog.ShowDialog(this, "Error", "Unlock code was not entered.", "Please enter unlock code and try again.");
				return;
			} else {
				this._unlockCode = this.UnlockButton.Tag.ToString();
			}

			this.DialogResult = DialogResult.OK;
			// Setting DialogResult ends a modal ShowDialog, and hiding keeps the form alive so the
			// caller can still read UnlockCode.
			this.Hide();
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		private void UpdateValue(Button button, string prompt, int minValue, int maxValue) {
			this._kpd.Prompt = prompt;
			if (button.Tag == null) {
				button.Tag = "";
			}
			this._kpd.Value = button.Tag.ToString();

			DialogResult rc = this._kpd.ShowDialog();
			// Only an accepted, non-empty and changed entry is parsed, so a cancelled keypad
			// leaves Tag as it was.
			if (rc == DialogResult.OK && string.IsNullOrEmpty(this._kpd.Value) == false && this._kpd.Value != button.Tag.ToString()) {
				Int64 value = 0;
				try {
					value = Int64.Parse(this._kpd.Value);
				}

				catch (Exception) {
					// A parse failure leaves Tag unchanged.
					CustomDialog.ShowDialog(this, "Error", DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.AddTreatments_Invalid), "");
					return;
				}

				// Out-of-range values are clamped and stored as an int instead of the typed
				// string: with range 0 to Int32.MaxValue, 3000000000 becomes 2147483647.
				if (value < minValue) {
					button.Tag = minValue;
				}
				else if (value > maxValue) {
					button.Tag = maxValue;
				}
				else {
					button.Tag = this._kpd.Value;
				}
			}
		}

		private void UnlockButton_Click(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			UpdateValue(button, UnlockLabel.Text, 0, Int32.MaxValue);
			// UpdateValue always leaves Tag non-null, so ToString can be called here.
			button.Text = button.Tag.ToString();
		}

		
		#region Windows Form Desginer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		
		private void InitializeComponent()
		{
			this.HardwareCodeLabel = new System.Windows.Forms.Label();
			this.HardwareLabel = new System.Windows.Forms.Label();
			this.UnlockLabel = new System.Windows.Forms.Label();
			this.CancelButton = new System.Windows.Forms.Button();
			this.UnlockButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.HardwareCodeLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.HardwareCodeLabel.ForeColor = System.Drawing.Color.Black;
			this.HardwareCodeLabel.BackColor = System.Drawing.Color.Transparent;
			this.HardwareCodeLabel.Location = new System.Drawing.Point(180, 50);
			this.HardwareCodeLabel.Name = "HardwareCodeLabel";
			this.HardwareCodeLabel.Size = new System.Drawing.Size(200, 24);
			this.HardwareCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

			this.HardwareLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.HardwareLabel.ForeColor = System.Drawing.Color.Black;
			this.HardwareLabel.BackColor = System.Drawing.Color.Transparent;
			this.HardwareLabel.Location = new System.Drawing.Point(0, 50);
			this.HardwareLabel.Name = "HardwareLabel";
			this.HardwareLabel.Size = new System.Drawing.Size(170, 24);
			this.HardwareLabel.Text = "Hardware #";
			this.HardwareLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

			this.UnlockLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.UnlockLabel.ForeColor = System.Drawing.Color.Black;
			this.UnlockLabel.BackColor = System.Drawing.Color.Transparent;
			this.UnlockLabel.Location = new System.Drawing.Point(0, 74);
			this.UnlockLabel.Name = "UnlockLabel";
			this.UnlockLabel.Size = new System.Drawing.Size(170, 50);
			this.UnlockLabel.Text = "Unlock Code";
			this.UnlockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			this.CancelButton.Image = new Bitmap("/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
			this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.CancelButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.CancelButton.ForeColor = System.Drawing.Color.Black;
			this.CancelButton.Location = new System.Drawing.Point(210, 140);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(120, 50);
			this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CancelButton.TabIndex = 10;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);

			this.UnlockButton.Image = new Bitmap("/home/pi/Norbevel/graphics/buttons/button_200_50_grey.png");
			this.UnlockButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.UnlockButton.ForeColor = System.Drawing.Color.Black;
			this.UnlockButton.Location = new System.Drawing.Point(180, 74);
			this.UnlockButton.Name = "UnlockButton";
			this.UnlockButton.Size = new System.Drawing.Size(200, 50);
			this.UnlockButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.UnlockButton.TabIndex = 10;
			this.UnlockButton.Text = "Enter Unlock Code";
			this.UnlockButton.Click += new System.EventHandler(this.UnlockButton_Click);

			this.OkButton.Image = new Bitmap("/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.OkButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.OkButton.ForeColor = System.Drawing.Color.Black;
			this.OkButton.Location = new System.Drawing.Point(70, 140);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(120, 50);
			this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.OkButton.TabIndex = 10;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OKButton_Click);

			this.BackgroundImage = new Bitmap("/home/pi/Norbevel/graphics/dialog/dialogAddManualTreatments.png");
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(400, 200);
			this.ControlBox = false;
			this.Controls.Add(this.UnlockLabel);
			this.Controls.Add(this.HardwareLabel);
			this.Controls.Add(this.HardwareCodeLabel);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.UnlockButton);
			this.Controls.Add(this.OkButton);
			this.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.ForeColor = System.Drawing.Color.White;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddTreatmentsForm";
			this.Text = "Add Treatments";
			this.Load += new System.EventHandler(this.AddTreatmentsForm_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
