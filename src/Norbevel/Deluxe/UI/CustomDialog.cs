/*
 * Shows a borderless, fixed-size modal box with a title, two lines of text and OK/Cancel buttons
 * drawn over bitmap backgrounds. The static ShowDialog builds the form, which copies the three
 * strings into its labels. It then blocks until a button click sets DialogResult, and disposes the
 * form when the call returns. Disposing the form also releases the three bitmaps that
 * InitializeComponent loaded from disk.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Norbevel.Deluxe.UI
{
    public class CustomDialog : Form
    {
        #region [Constructor]
        /// <summary>
        /// Initializes a new instance of the CustomDialog class.
        /// </summary>
        public CustomDialog(string title, string text1, string text2)
        {
            // InitializeComponent has to run first, because the labels do not exist until it
            // creates them.
            InitializeComponent();
            TitleLabel.Text = title;
            TextLabel1.Text = text1;
            TextLabel2.Text = text2;
        }
        #endregion

        #region [Static Methods]
        /// <summary>
        /// Shows a dialog with ok and cancel buttons. Blocks for user interaction.
        /// </summary>
        /// <param name="owner">Sets the owner of the dialog</param>
        /// <param name="title">Sets the title of the dialog.</param>
        /// <param name="text1">Sets the first line of text of the dialog.</param>
        /// <param name="text2">Sets the second line of text of the dialog.</param>
        /// <returns>Dialog Result indicates what the user pressed to exit. </returns>
        public static DialogResult ShowDialog(
        	IWin32Window owner,
            string title,
            string text1,
            string text2)
        {
            // The result is returned from inside the using block, so the dialog is disposed only
            // after ShowDialog has returned. Callers receive nothing but the DialogResult, never
            // the form itself.
            using ( CustomDialog dialog = new CustomDialog(title, text1, text2) )
                return dialog.ShowDialog(owner);
        }
        #endregion

        #region [Windows Form Designer Events]
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult on a form shown modally ends the ShowDialog call and becomes
            // its return value; Hide then takes the form off screen.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Same as the OK handler, except that ShowDialog returns Cancel.
            DialogResult = DialogResult.Cancel;
            this.Hide();
        }
        #endregion

		#region [Windows Form Designer Generated Code ]

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Disposing the form leaves its images alone, so the three bitmaps go here.
                CancelButton.BackgroundImage.Dispose();
                OkButton.BackgroundImage.Dispose();
                BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.TextLabel1 = new System.Windows.Forms.Label();
            this.TextLabel2 = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Font = new System.Drawing.Font("Arial", 16.0F, System.Drawing.FontStyle.Bold);
            this.TitleLabel.ForeColor = System.Drawing.Color.White;
            this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.TitleLabel.Location = new System.Drawing.Point(6, 0);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(300, 24);
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextLabel1
            // 
            this.TextLabel1.Font = new System.Drawing.Font("Arial", 12.0F, System.Drawing.FontStyle.Regular);
            this.TextLabel1.ForeColor = System.Drawing.Color.Black;
            this.TextLabel1.BackColor = System.Drawing.Color.Transparent;
            this.TextLabel1.Location = new System.Drawing.Point(0, 56);
            this.TextLabel1.Name = "TextLabel1";
            this.TextLabel1.Size = new System.Drawing.Size(400, 24);
            this.TextLabel1.Text = "";
            this.TextLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TextLabel2
            // 
            this.TextLabel2.Font = new System.Drawing.Font("Arial", 12.0F, System.Drawing.FontStyle.Regular);
            this.TextLabel2.ForeColor = System.Drawing.Color.Black;
            this.TextLabel2.BackColor = System.Drawing.Color.Transparent;
            this.TextLabel2.Location = new System.Drawing.Point(0, 78);
            this.TextLabel2.Name = "TextLabel2";
            this.TextLabel2.Size = new System.Drawing.Size(400, 24);
            this.TextLabel2.Text = "";
            this.TextLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CancelButton
            // 
            this.CancelButton.BackgroundImage = new Bitmap("/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.CancelButton.ForeColor = System.Drawing.Color.White;
            this.CancelButton.Location = new System.Drawing.Point(215, 132);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(120, 50);
            this.CancelButton.Text = "Cancel";
            this.CancelButton.FlatStyle = FlatStyle.Flat;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.BackgroundImage = new Bitmap("/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.OkButton.ForeColor = System.Drawing.Color.White;
            this.OkButton.Location = new System.Drawing.Point(65, 132);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(120, 50);
            this.OkButton.Text = "OK";
            this.OkButton.FlatStyle = FlatStyle.Flat;
            this.OkButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CustomDialog
            // 
            this.BackgroundImage = new Bitmap("/home/pi/Norbevel/graphics/dialog/dialog.png");
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.ControlBox = false;
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.TextLabel1);
            this.Controls.Add(this.TextLabel2);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomDialog";
            this.ResumeLayout(false);
        }
		private Button OkButton;
		/// <summary>
		/// The new modifier hides the inherited Form.CancelButton property, so every use of
		/// CancelButton in this class refers to this Button field.
		/// </summary>
		private new Button CancelButton;
		private Label TitleLabel;
		private Label TextLabel1;
		private Label TextLabel2;
		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null and Dispose skips its
		/// first block.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
