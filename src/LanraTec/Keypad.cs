/*
 * A touch keypad dialog. Each digit button inserts its Tag text at the caret of a read-only text
 * box, CLR empties the box, and OK or Cancel set DialogResult and hide the form. Because the form
 * is hidden rather than disposed, the caller can read Value and Prompt afterwards and show the
 * same instance again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norbevel.Deluxe.UI;

namespace LanraTec
{
    /// <summary>
    /// Fixed-size borderless keypad dialog. Each digit button inserts its Tag string at the caret
    /// through NumberButton_MouseDown, so digits are entered on press.
    /// </summary>
    public partial class Keypad : Form
    {
        public Keypad()
        {
            InitializeComponent();
            // Hides the mouse pointer while the keypad is in use.
            Cursor.Hide();
                        
            OKButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Keypad_OK);
            CancelButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Keypad_Cancel);

        }

        #region public properties
        
        public string Value
        {
            get { return KeypadText.Text; }
            set { KeypadText.Text = value;
                // Selecting the preset text means the first digit pressed replaces it instead of
                // being appended.
                KeypadText.SelectAll();
            }

        }

        public string Prompt
        {
            get { return TitleText.Text; }
            set { TitleText.Text = value; }
        }

        public bool PasswordMode
        {
            get { return KeypadText.PasswordChar != 0; }
            // A PasswordChar of zero means unmasked. The designer starts the field masked with
            // '*', so PasswordMode is true until a caller clears it.
            // A PasswordChar of '\0' shows plain text. The designer starts the box in '*' mode.
            set { if (value) KeypadText.PasswordChar = '*'; else KeypadText.PasswordChar = '\x0000'; }
        }
        #endregion

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Hides rather than closes, so the caller can still read Value after the dialog
            // returns.
            this.Hide();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void CancelButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();

        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            KeypadText.Clear();

        }

        private void NumberButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Handled on MouseDown, so a digit appears as soon as the button is touched. The
            // sender must be a Button whose Tag is set, and SelectedText replaces the selection or
            // inserts at the caret.
            // Replaces any current selection with the button's Tag. Every button wired to this
            // handler needs a Tag, or ToString is called on null.
            KeypadText.SelectedText = ((Button)sender).Tag.ToString();
        }
    }
}
