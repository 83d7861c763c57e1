namespace LanraTec
{
    partial class Keypad
    {
        /// <summary>
        ///    Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///    Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The bitmaps loaded in InitializeComponent are released with the form.
                foreach (System.Windows.Forms.Control control in Controls)
                    if (control.BackgroundImage != null)
                        control.BackgroundImage.Dispose();
                ClearButton.Image.Dispose();
                OKButton.Image.Dispose();
                BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///    Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.KeypadText = new System.Windows.Forms.TextBox();
            this.TitleText = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.Button0 = new System.Windows.Forms.Button();
            this.Button9 = new System.Windows.Forms.Button();
            this.Button8 = new System.Windows.Forms.Button();
            this.Button7 = new System.Windows.Forms.Button();
            this.Button6 = new System.Windows.Forms.Button();
            this.Button5 = new System.Windows.Forms.Button();
            this.Button4 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button1 = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // KeypadText
            // 
            this.KeypadText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.KeypadText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular);
            this.KeypadText.Location = new System.Drawing.Point(12, 40);
            this.KeypadText.MaxLength = 24;
            this.KeypadText.Name = "KeypadText";
            this.KeypadText.PasswordChar = '*';
            this.KeypadText.ReadOnly = true;
            this.KeypadText.BackColor = System.Drawing.Color.White;
            this.KeypadText.ForeColor = System.Drawing.Color.Black;
            this.KeypadText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.KeypadText.Size = new System.Drawing.Size(187, 50);
            this.KeypadText.TabIndex = 12;
            // 
            // CancelButton
            // 
            this.CancelButton.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.CancelButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.CancelButton.ForeColor = System.Drawing.Color.Black;
            this.CancelButton.Location = new System.Drawing.Point(179, 372);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(77, 80);
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CancelButton.TabIndex = 11;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Location = new System.Drawing.Point(206, 37);
            this.ClearButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.ClearButton.ForeColor = System.Drawing.Color.Black;
            this.ClearButton.Image = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_50_59_grey.png");
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Text = "CLR";
            this.ClearButton.Size = new System.Drawing.Size(50, 59);
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Image = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.OKButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.OKButton.ForeColor = System.Drawing.Color.Black;
            this.OKButton.Location = new System.Drawing.Point(9, 372);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(77, 80);
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OKButton.TabIndex = 10;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // Button0
            // 
            this.Button0.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button0.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button0.ForeColor = System.Drawing.Color.Black;
            this.Button0.Location = new System.Drawing.Point(94, 372);
            this.Button0.Name = "Button0";
            this.Button0.Size = new System.Drawing.Size(77, 80);
            this.Button0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button0.TabIndex = 9;
            this.Button0.Tag = "0";
            this.Button0.Text = "0";
            this.Button0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button9
            // 
            this.Button9.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button9.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button9.ForeColor = System.Drawing.Color.Black;
            this.Button9.Location = new System.Drawing.Point(179, 284);
            this.Button9.Name = "Button9";
            this.Button9.Size = new System.Drawing.Size(77, 80);
            this.Button9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button9.TabIndex = 8;
            this.Button9.Tag = "9";
            this.Button9.Text = "9";
            this.Button9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button8
            // 
            this.Button8.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button8.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button8.ForeColor = System.Drawing.Color.Black;
            this.Button8.Location = new System.Drawing.Point(94, 284);
            this.Button8.Name = "Button8";
            this.Button8.Size = new System.Drawing.Size(77, 80);
            this.Button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button8.TabIndex = 7;
            this.Button8.Tag = "8";
            this.Button8.Text = "8";
            this.Button8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button7
            // 
            this.Button7.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button7.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button7.ForeColor = System.Drawing.Color.Black;
            this.Button7.Location = new System.Drawing.Point(9, 284);
            this.Button7.Name = "Button7";
            this.Button7.Size = new System.Drawing.Size(77, 80);
            this.Button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button7.TabIndex = 6;
            this.Button7.Tag = "7";
            this.Button7.Text = "7";
            this.Button7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button6
            // 
            this.Button6.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button6.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button6.ForeColor = System.Drawing.Color.Black;
            this.Button6.Location = new System.Drawing.Point(179, 196);
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size(77, 80);
            this.Button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button6.TabIndex = 5;
            this.Button6.Tag = "6";
            this.Button6.Text = "6";
            this.Button6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button5
            // 
            this.Button5.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button5.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button5.ForeColor = System.Drawing.Color.Black;
            this.Button5.Location = new System.Drawing.Point(94, 196);
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size(77, 80);
            this.Button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button5.TabIndex = 4;
            this.Button5.Tag = "5";
            this.Button5.Text = "5";
            this.Button5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button4
            // 
            this.Button4.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button4.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button4.ForeColor = System.Drawing.Color.Black;
            this.Button4.Location = new System.Drawing.Point(9, 196);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(77, 80);
            this.Button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button4.TabIndex = 3;
            this.Button4.Tag = "4";
            this.Button4.Text = "4";
            this.Button4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button3
            // 
            this.Button3.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button3.ForeColor = System.Drawing.Color.Black;
            this.Button3.Location = new System.Drawing.Point(179, 108);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(77, 80);
            this.Button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button3.TabIndex = 2;
            this.Button3.Tag = "3";
            this.Button3.Text = "3";
            this.Button3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button2
            // 
            this.Button2.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button2.ForeColor = System.Drawing.Color.Black;
            this.Button2.Location = new System.Drawing.Point(94, 108);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(77, 80);
            this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button2.TabIndex = 1;
            this.Button2.Tag = "2";
            this.Button2.Text = "2";
            this.Button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // Button1
            // 
            this.Button1.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/buttons/button_77_80_grey.png");
            this.Button1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.Button1.ForeColor = System.Drawing.Color.Black;
            this.Button1.Location = new System.Drawing.Point(9, 108);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(77, 80);
            this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button1.TabIndex = 0;
            this.Button1.Tag = "1";
            this.Button1.Text = "1";
            this.Button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NumberButton_MouseDown);
            // 
            // TitleText
            // 
            this.TitleText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleText.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.TitleText.BackColor = System.Drawing.Color.Transparent;
            this.TitleText.ForeColor = System.Drawing.Color.White;
            this.TitleText.Location = new System.Drawing.Point(5, 3);
            this.TitleText.Name = "TitleText";
            this.TitleText.Size = new System.Drawing.Size(230, 20);
            this.TitleText.Text = "";
            this.TitleText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // Keypad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackgroundImage = new System.Drawing.Bitmap("/home/pi/Norbevel/graphics/backgrounds/backKeypad.png");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(265, 460);
            this.ControlBox = false;
            this.Controls.Add(this.KeypadText);
            this.Controls.Add(this.TitleText);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Button0);
            this.Controls.Add(this.Button9);
            this.Controls.Add(this.Button8);
            this.Controls.Add(this.Button7);
            this.Controls.Add(this.Button6);
            this.Controls.Add(this.Button5);
            this.Controls.Add(this.Button4);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.ClearButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Keypad";
            this.Text = "Keypad";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button Button1;
        private System.Windows.Forms.Button Button2;
        private System.Windows.Forms.Button Button3;
        private System.Windows.Forms.Button Button4;
        private System.Windows.Forms.Button Button5;
        private System.Windows.Forms.Button Button6;
        private System.Windows.Forms.Button Button7;
        private System.Windows.Forms.Button Button8;
        private System.Windows.Forms.Button Button9;
        private System.Windows.Forms.Button Button0;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.TextBox KeypadText;
        private System.Windows.Forms.Label TitleText;
        private System.Windows.Forms.Button ClearButton;
    }
}
