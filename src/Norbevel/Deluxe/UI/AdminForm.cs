/*
 * Runs the administration screen of a full-screen touch form. It shows the remaining treatment
 * credits for two panel types and adds credits from an unlock code. It also changes the admin and
 * user PINs, shows diagnostics and usage counters in one shared text box, switches the language,
 * and starts external scripts through sudo. The owner passes in counters, the Pic controller,
 * panel counters and the Backdoor value through properties, and the load and counter handlers read
 * them directly. The confirm "dialogs" are PictureBox overlays inside this form, each with its own
 * buttons: an opening handler brings them to the front, and cancel handlers hide them. Accepted
 * changes are written through DeluxeConfig and persisted with SaveConfiguration.
 */
#pragma warning disable 436, 614
namespace Norbevel.Deluxe.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using LanraTec;
    using Norbevel.Shell;

	/// <summary>
	/// A form for the administrative settings.
	/// </summary>
	public class AdminForm : Form
	{
		/// <summary>
		/// Defines the _tickTock
		/// </summary>
		private Timer _tickTock;

		/// <summary>
		/// Defines the _Backdoor
		/// </summary>
		private String _Backdoor;

		/// <summary>
		/// Defines the _NorbevelTreatments
		/// </summary>
		private IncrementCounter _NorbevelTreatments;

		/// <summary>
		/// Defines the _DermaKineticsTreatments
		/// </summary>
		private IncrementCounter _DermaKineticsTreatments;

		/// <summary>
		/// Defines the _NorbevelUsedCount
		/// </summary>
		private IncrementCounter _NorbevelUsedCount;

		/// <summary>
		/// Defines the _DermaKineticsUsedCount
		/// </summary>
		private IncrementCounter _DermaKineticsUsedCount;

		/// <summary>
		/// Defines the _RunTime
		/// </summary>
		private IncrementCounter _RunTime;

		/// <summary>
		/// Defines the _OperationTime
		/// </summary>
		private IncrementCounter _OperationTime;

		/// <summary>
		/// Defines the _panelCounters
		/// </summary>
		private Dictionary<string, IncrementCounter> _panelCounters;

		/// <summary>
		/// Defines the _pic
		/// </summary>
		private HW.PicController _pic;

		/// <summary>
		/// Defines the NewPINButton
		/// </summary>
		private Button NewPINButton;
		/// <summary>
		/// Defines the CloseButton
		/// </summary>
		private Button CloseButton;
		/// <summary>
		/// Defines the PicStatusLabel
		/// </summary>
		private TextBox PicStatusLabel;

		/// <summary>
		/// Defines the AddTreatmentsButton
		/// </summary>
		private Button AddTreatmentsButton;
		/// <summary>
		/// Defines the AddUSBTreatmentsButton
		/// </summary>
		private Button AddUSBTreatmentsButton;
		/// <summary>
		/// Defines the UpdateButton
		/// </summary>
		private Button UpdateButton;

		/// <summary>
		/// Defines the DermaKineticsLabel
		/// </summary>
		private Label DermaKineticsLabel;

		/// <summary>
		/// Defines the NorbevelLabel
		/// </summary>
		private Label NorbevelLabel;
		/// <summary>
		/// Defines the NorbevelCount
		/// </summary>
		private Label NorbevelCount;

		/// <summary>
		/// Defines the VersionLabel
		/// </summary>
		private Label VersionLabel;
		/// <summary>
		/// Defines the DermaKineticsCount
		/// </summary>
		private Label DermaKineticsCount;

		/// <summary>
		/// Defines the NewUserPINButton
		/// </summary>
		private Button NewUserPINButton;
		/// <summary>
		/// Defines the PicStatusButton
		/// </summary>
		private Button PicStatusButton;
		/// <summary>
		/// Defines the CounterButton
		/// </summary>
		private Button CounterButton;
		/// <summary>
		/// Defines the CloseDiagButton
		/// </summary>
		private Button CloseDiagButton;
		/// <summary>
		/// Defines the CursorButton
		/// </summary>
		private Button CursorButton;
		/// <summary>
		/// Defines the Languages
		/// </summary>
		private ComboBox Languages;
		/// <summary>
		/// Defines the LanguageLabel
		/// </summary>
		private Label LanguageLabel;
        /// <summary>
        /// Defines the AdvancedButton
        /// </summary>
        private Button AdvancedButton;
        /// <summary>
        /// Defines the TerminalButton
        /// </summary>
        private Button TerminalButton;

        /// <summary>
        /// Defines the AddUSBTreatmentsForm
        /// </summary>
        private PictureBox AddUSBTreatmentsForm;
        /// <summary>
        /// Defines the  UpdateForm
        /// </summary>
        private PictureBox UpdateForm;
        /// <summary>
        /// Defines the AddUSBTreatmentsOKButton
        /// </summary>
        private Button AddUSBTreatmentsOKButton;

        /// <summary>
        /// Defines the AddUSBTreatmentsCancelButton
        /// </summary>
        private Button AddUSBTreatmentsCancelButton;

        /// <summary>
        /// Defines the UpdateFormOKButton
        /// </summary>
        private Button UpdateFormOKButton;

        /// <summary>
        /// Defines the UpdateFormCancelButton
        /// </summary>
        private Button UpdateFormCancelButton;

        /// <summary>
        /// Defines the ToggleCursorForm
        /// </summary>
        private PictureBox ToggleCursorForm;

        /// <summary>
        /// Defines the ToggleCursorFormOKButton
        /// </summary>
        private Button ToggleCursorFormOKButton;

        /// <summary>
        /// Defines the ToggleCursorFormCancelButton
        /// </summary>
        private Button ToggleCursorFormCancelButton;

        /// <summary>
        /// Advanced overlay: an image panel with three buttons (calibrate, reset, cancel). All four
        /// start hidden and are shown together by AdvancedButton_Click.
        /// </summary>
        private PictureBox AdvancedForm;
        private Button AdvancedFormCalibrateButton;
        private Button AdvancedFormResetButton;
        private Button AdvancedFormCancelButton;
        /// <summary>
        /// Only made visible, in UpdateFormOKButton_Click, once the update script is started;
        /// nothing in this form hides it again.
        /// </summary>
        private PictureBox UpdatingDialog;

        /// <summary>
        /// A text form of the picInfo.
        /// </summary>
        private string picInfo = null;

        /// <summary>
        /// Defines the components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminForm"/> class.
		/// </summary>
		public AdminForm()
		{
			// Builds every control and loads each image from disk with new Bitmap, so a missing
			// image file makes the Bitmap constructor throw and the form is never created.
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the Backdoor.
		/// </summary>
		public string Backdoor
		{
			// Extra value that GetOldPIN accepts in place of the admin PIN when a PIN change is
			// authorised.
			get { return _Backdoor; }
			set { _Backdoor = value; }
		}

		/// <summary>
		/// Sets the NorbevelTreatments.
		/// </summary>
		internal IncrementCounter NorbevelTreatments
		{
			// The counter object is shared with the owner; AddTreatmentsButton_Click changes it
			// through SetCount, so the owner sees the new count. A count of int.MaxValue is
			// treated as unlimited (see FormatTreatmentCount).
			get { return _NorbevelTreatments; }
			set { _NorbevelTreatments = value; }
		}

		/// <summary>
		/// Sets the DermaKineticsTreatments.
		/// </summary>
		internal IncrementCounter DermaKineticsTreatments
		{
			// Same sharing rules as NorbevelTreatments; the "DK" unlock tag adjusts this counter.
			get { return _DermaKineticsTreatments; }
			set { _DermaKineticsTreatments = value; }
		}

		/// <summary>
		/// Sets the NorbevelUsedCount.
		/// </summary>
		internal IncrementCounter NorbevelUsedCount
		{
			// Write-only; read only by UpdateCounterStatus, which prints its Count as a plain
			// number.
			set { _NorbevelUsedCount = value; }
		}

		/// <summary>
		/// Sets the DermaKineticsUsedCount.
		/// </summary>
		internal IncrementCounter DermaKineticsUsedCount
		{
			// Write-only; shown by UpdateCounterStatus as the second treatment total.
			set { _DermaKineticsUsedCount = value; }
		}

		/// <summary>
		/// Sets the RunTime.
		/// </summary>
		internal IncrementCounter RunTime
		{
			// Its Count is treated as minutes: UpdateCounterStatus passes it to
			// TimeSpan.FromMinutes and prints it as hours:minutes.
			set { _RunTime = value; }
		}

		/// <summary>
		/// Sets the OperationTime.
		/// </summary>
		internal IncrementCounter OperationTime
		{
			// Minutes as well, formatted the same way as RunTime.
			set { _OperationTime = value; }
		}

		/// <summary>
		/// Sets the PanelCounters.
		/// </summary>
		internal Dictionary<string, IncrementCounter> PanelCounters
		{
			// Keys are panel names printed in the counters view; values are minute counters. It
			// must be set before the Counters button is pressed, because UpdateCounterStatus
			// enumerates it without a null check.
			set { _panelCounters = value; }
		}

		/// <summary>
		/// Gets or sets the assigned PICController.
		/// </summary>
		public Norbevel.Deluxe.HW.PicController Pic
		{
			// May stay null; UpdatePicStatus then leaves the diagnostics box untouched.
			get { return _pic; }
			set { _pic = value; }
		}

		/// <summary>
		/// The AdminForm_Load.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void AdminForm_Load(object sender, EventArgs e)
		{
			// Any exception here, for example a counter that was never assigned, skips the
			// remaining steps and is shown as "Type: message". The labels set after the failure
			// then keep their designer text.
			try
			{
				// Make sure the current treatments are
				// up to date
				NorbevelCount.Text = FormatTreatmentCount(
					_NorbevelTreatments.Count);
				// Both counts are shown through FormatTreatmentCount, so a counter at int.MaxValue
				// reads as the localized unlimited text.
				DermaKineticsCount.Text = FormatTreatmentCount(
					_DermaKineticsTreatments.Count);

				// The timer fires every 1000 ms on the UI thread. The close handlers disable it.
				_tickTock = new Timer();
				_tickTock.Interval = 1000;
				_tickTock.Tick += new EventHandler(this._tickTock_Tick);
				// Enabling starts the ticks right away; the handler below does no visible work.
				_tickTock.Enabled = true;

				// The diagnostics/counters box stays hidden until one of those views fills it.
				PicStatusLabel.Visible = false;

				// Load languages
				Languages.Tag = "init";
				// Languages.Tag holds "init" while the items and the selection are filled in.
				// Languages_SelectedIndexChanged returns early on that tag, so these changes made
				// by code don't save the config or pop up the restart warning.
				foreach (string language in DeluxeStrings.GetLanguagesAvailable())
				{
					Languages.Items.Add(language);
				}

				// Selection order: the configured language if the list has it, else the default
				// language, else nothing selected. An empty list hides the combo box. For example,
				// if the config names a language that isn't installed, the default is selected
				// instead.
				if (Languages.Items.Count == 0)
					Languages.Visible = false;
				else if (Languages.Items.Contains(DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.Language)))
					Languages.SelectedItem = DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.Language);
				else if (Languages.Items.Contains(DeluxeStrings.GetDefaultLanguage()))
					Languages.SelectedItem = DeluxeStrings.GetDefaultLanguage();

				// The caption follows the combo box, so both disappear together when no language
				// is available.
				LanguageLabel.Visible = Languages.Visible;
				// Clearing the tag lets later user selections reach the change handler.
				Languages.Tag = null;

				// Replaces the English designer captions with localized text. The Add USB, Update,
				// Cursor, Advanced and Terminal captions are not replaced here.
				NorbevelLabel.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_LWLabel);
				DermaKineticsLabel.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_DKLabel);
				AddTreatmentsButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_AddTreatButton);
				NewPINButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_PINChangeAdminButton);
				NewUserPINButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_PINChangeUserButton);
				PicStatusButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_DiagnosticButton);
				CounterButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_CountersButton);
				CloseDiagButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_HideDetailsButton);
				CloseButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_CloseButton);
				LanguageLabel.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_LanguageLabel);
			}
			catch (Exception except)
			{
				MessageBox.Show(
					String.Format(
					"{0}: {1}",
					except.GetType().ToString(),
					except.Message));
			}
		}

		/// <summary>
		/// The FormatTreatmentCount.
		/// </summary>
		/// <param name="count">The count<see cref="int"/>.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private static string FormatTreatmentCount(int count)
		{
			// int.MaxValue is the unlimited sentinel set by the unlock code path. For example, 25
			// becomes "25" and int.MaxValue becomes the localized unlimited text.
			if (count.Equals(int.MaxValue))
				return DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_UnlimitedTreatments);
			else
				return count.ToString();
		}

		/// <summary>
		/// The _tickTock_Tick.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void _tickTock_Tick(object sender, EventArgs e)
		{
			// The handler reads the clock and discards the value; the catch keeps any exception
			// from leaving the timer event.
			try
			{
				// The local value is not stored or shown anywhere.
				DateTime current = DateTime.Now;
			}
			catch (Exception)
			{
				// Do not want to die here.
			}
		}

		/// <summary>
		/// The AddTreatmentsButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void AddTreatmentsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The same dialog instance is shown again on each loop pass and disposed when the
				// using block ends, whether the loop ends by success, cancel or an exception.
				using (AddTreatmentsForm addForm = new AddTreatmentsForm())
				{
					addForm.Owner = this;
					Point freshPoint = new Point();
					// Centres the dialog within this form's size. With the 800x480 layout and a
					// 400x200 dialog the result is (200, 140).
					freshPoint.X = (Width - addForm.Width) / 2;
					freshPoint.Y = (Height - addForm.Height) / 2;
					addForm.Location = freshPoint;

					// The same hardware code is shown to the operator and passed to
					// ParseUnlockCode, so a code issued for another unit's hardware code fails to
					// parse.
					int hardwareCode = CryptoLib.GetHardwareCode();
					addForm.HardwareCode = hardwareCode.ToString();

					// Repeats until the operator cancels or leaves the code empty, or until one
					// valid code is applied and the break below ends the loop. Every invalid code
					// shows an error and reopens the dialog.
					while (addForm.ShowDialog() == DialogResult.OK &&
						!String.IsNullOrEmpty(addForm.UnlockCode))
					{
						// A non-numeric code or one beyond int range throws here. The outer catch
						// reports it, and the loop ends without another prompt.
						int unlockCode = int.Parse(addForm.UnlockCode);
						String panelTag;
						short treatments;
						// On success the code yields a panel tag and a signed treatment amount; on
						// failure the invalid-code message is shown and the dialog reopens.
						if (CryptoLib.ParseUnlockCode(hardwareCode, unlockCode,
							out panelTag, out treatments))
						{
							IncrementCounter adjustCounter;
							String panelName;
							if (panelTag != null)
							{
								// "LW" selects _NorbevelTreatments and "DK" selects
								// _DermaKineticsTreatments. Any other tag is rejected like an
								// invalid code.
								switch (panelTag)
								{
									case "LW":
										adjustCounter = _NorbevelTreatments;
										panelName = "NORBEVEL";
										break;
									case "DK":
										adjustCounter = _DermaKineticsTreatments;
										panelName = "Topical Light Infusion";
										break;
									default:
										// This wouldn't happen unless you changed
										// the publisher source
										CustomDialog.ShowDialog(this,
											"Error",
											DeluxeStrings.GetLocalizedString(
											DeluxeStrings.Strings.Admin_InvalidCode),
											String.Empty);
										// Goes back to the while condition, which shows the dialog
										// again.
										continue;
								}

								// short.MaxValue in the code means unlimited: the counter is set
								// to int.MaxValue, which FormatTreatmentCount displays as
								// unlimited.
								if (treatments == short.MaxValue)
								{
									CustomDialog.ShowDialog(this,
										"Treatments Added",
										String.Format(
										DeluxeStrings.GetLocalizedString(
										DeluxeStrings.Strings.Admin_AddingUnlimited),
										panelName),
										String.Empty);

									// And go unlimited
									adjustCounter.SetCount(int.MaxValue);
								}
								else if (treatments == short.MinValue)
								{
									// short.MinValue clears the counter to zero. No confirmation
									// dialog is shown, but the count is still saved and
									// redisplayed below.
									adjustCounter.SetCount(0);
								}
								else
								{
									// Any other amount is added to the current count as a signed
									// value. For example, a count of 10 and a code worth 15 give
									// 25.
									int newCount = adjustCounter.Count;
									newCount += treatments;
									adjustCounter.SetCount(newCount);

									CustomDialog.ShowDialog(this,
										"Treatments Added",
										String.Format(
										DeluxeStrings.GetLocalizedString(
										DeluxeStrings.Strings.Admin_AddingTreatments),
										treatments, panelName),
										String.Empty);
								}

								// Persists the new count once for whichever branch applied it,
								// before the labels are refreshed.
								DeluxeConfig.SaveConfiguration();

								// Update the screen
								NorbevelCount.Text = FormatTreatmentCount(
									_NorbevelTreatments.Count);
								DermaKineticsCount.Text = FormatTreatmentCount(
									_DermaKineticsTreatments.Count);

								// Leaves the loop after one accepted code, so the dialog is not
								// shown again.
								break;
							}
							else
							{
								CustomDialog.ShowDialog(this,
									"Error",
									DeluxeStrings.GetLocalizedString(
									DeluxeStrings.Strings.Admin_InvalidCode),
									String.Empty);
								continue;
							}
						}
						else
						{
							CustomDialog.ShowDialog(this,
								"Error",
								DeluxeStrings.GetLocalizedString(
								DeluxeStrings.Strings.Admin_InvalidCode),
								String.Empty);
							continue;
						}
					} // While not valid unlock code
				} // Dispose of addForm
			}
			catch (Exception except)
			{
				// Reports errors from parsing, the crypto calls or saving. The dialog has already
				// been disposed by the using block.
				Program.DisplayException(except);
			}
		}

		/// <summary>
		/// The UpdateButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void UpdateButton_Click(object sender, EventArgs e)
		{
            // Shows the update confirmation overlay above the other controls. The OK and Cancel
            // handlers hide all three again.
            UpdateForm.Visible = true;
            UpdateForm.BringToFront();
            UpdateFormOKButton.Visible = true;
            UpdateFormOKButton.BringToFront();
            UpdateFormCancelButton.Visible = true;
            UpdateFormCancelButton.BringToFront();
        }

        /// <summary>
        /// The AddUSBTreatmentsButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void AddUSBTreatmentsButton_Click(object sender, EventArgs e)
        {
            // Shows the USB treatment overlay. It stays until its OK or Cancel handler hides it.
            AddUSBTreatmentsForm.Visible = true;
            AddUSBTreatmentsForm.BringToFront();
            AddUSBTreatmentsOKButton.Visible = true;
            AddUSBTreatmentsOKButton.BringToFront();
            AddUSBTreatmentsCancelButton.Visible = true;
            AddUSBTreatmentsCancelButton.BringToFront();
        }

        /// <summary>
        /// The NewPINButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void NewPINButton_Click(object sender, EventArgs e)
		{
			// Passing AdminPIN makes the alternate credential in GetOldPIN the admin PIN itself,
			// so only the admin PIN or Backdoor authorises the change.
			GetNewPIN(DeluxeConfig.Settings.AdminPIN);
		}

		/// <summary>
		/// The NewUserPINButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void NewUserPINButton_Click(object sender, EventArgs e)
		{
			// Passing UserPIN lets the current user PIN also authorise this change, besides the
			// admin PIN and Backdoor.
			GetNewPIN(DeluxeConfig.Settings.UserPIN);
		}

		/// <summary>
		/// The GetNewPIN.
		/// </summary>
		/// <param name="whichPIN">The whichPIN<see cref="DeluxeConfig.Settings"/>.</param>
		private void GetNewPIN(DeluxeConfig.Settings whichPIN)
		{
			// The current value of the PIN being changed is passed as the alternate credential. A
			// cancelled or wrong entry ends the change with no message.
			if (!GetOldPIN(
				DeluxeConfig.GetConfigValue(whichPIN)))
				// This includes credentials at the proper level and
				// the backdoor
				return;

			// One keypad instance serves both entries and is disposed on every return path.
			using (LanraTec.Keypad keypad = new LanraTec.Keypad())
			{
				keypad.Owner = this;
				keypad.PasswordMode = true;
				Point freshPoint = new Point();
				freshPoint.X = (Width - keypad.Width) / 2;
				freshPoint.Y = (Height - keypad.Height) / 2;
				keypad.Location = freshPoint;

				keypad.Prompt =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_PINNew);
				if (keypad.ShowDialog() == DialogResult.Cancel)
					return;

				// Keeps the first entry; the value is cleared below so the confirmation entry
				// starts empty.
				String pin1 = keypad.Value;

				keypad.Prompt =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_PINNewAgain);
				keypad.Value = String.Empty;

				if (keypad.ShowDialog() == DialogResult.Cancel)
					return;

				// A mismatched confirmation aborts without saving anything.
				if (keypad.Value != pin1)
				{
					CustomDialog.ShowDialog(this,
						"Error",
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_PINNewNoMatch),
						String.Empty);
					return;
				}

				// Re-entering the current PIN skips both the collision check and the save.
				if (!pin1.Equals(DeluxeConfig.GetConfigValue(whichPIN)))
				{
					// A new PIN may not equal the other role's PIN. For example, setting the user
					// PIN to the current admin PIN is refused.
					if (MatchesOtherPIN(whichPIN, pin1))
					{
						CustomDialog.ShowDialog(this,
							"Error",
							DeluxeStrings.GetLocalizedString(
							DeluxeStrings.Strings.Admin_PINNewCollision),
							String.Empty);
						return;
					}

					// Only the chosen setting changes; SaveConfiguration then writes it out.
					DeluxeConfig.SetConfigValue(
						whichPIN,
						pin1);
					DeluxeConfig.SaveConfiguration();
				}
			}
		}

		/// <summary>
		/// The MatchesOtherPIN.
		/// </summary>
		/// <param name="thatPin">The thatPin<see cref="DeluxeConfig.Settings"/>.</param>
		/// <param name="pin">The pin<see cref="string"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		private static bool MatchesOtherPIN(DeluxeConfig.Settings thatPin, string pin)
		{
			// Checks every PIN setting except the one being changed and returns on the first
			// match.
			foreach (var setting in new[]
			{
				DeluxeConfig.Settings.AdminPIN,
				DeluxeConfig.Settings.UserPIN
			})
			{
				// Skipping the setting being changed means a PIN never counts as colliding with
				// itself.
				if (thatPin == setting) continue;
				// Calls Equals on the entered string, so a config value of null never matches.
				if (pin.Equals(DeluxeConfig.GetConfigValue(setting))) return true;
			}

			return false;
		}

		/// <summary>
		/// The UpdatePicStatus.
		/// </summary>
		private void UpdatePicStatus()
		{
			// Diagnostics text is a cached block (first use, versions, serial) followed by live
			// arm readings taken on each call.
			StringBuilder info = new StringBuilder();

			if (Pic != null)
			{
				// picInfo is filled on the first call. Later calls reuse it, so the firmware
				// identity is read once per form instance and only the arm values refresh.
				if (picInfo == null)
				{
					// The first-use line is included only when MainForm._birthMark holds a value.
					if (MainForm._birthMark != null)
					{
						info.AppendFormat(
							DeluxeStrings.GetLocalizedString(
							DeluxeStrings.Strings.Admin_DiagFirstUse),
							MainForm._birthMark.Value
							);
						info.AppendLine();
					}
					info.AppendFormat(
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_DiagVersion),
						Assembly.GetExecutingAssembly().GetName().Version);
					info.AppendLine();
					info.AppendFormat(
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_DiagPicApp),
						Pic.FirmwareIdentity.Signature);
					info.AppendLine();
					info.AppendFormat(
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_DiagPicVersion),
						Pic.FirmwareIdentity.MajorVersion,
						Pic.FirmwareIdentity.MinorVersion);
					info.AppendLine();
					info.AppendFormat(
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_DiagPicSerial),
						Pic.FirmwareIdentity.SerialNumber);
					info.AppendLine();

					// Caches the static lines, including their trailing newline, so the arm
					// readings can follow directly.
					picInfo = info.ToString();
				}
				else info.Append(picInfo);

				// Called before LatestSensorData is read, so the arm values shown come after this
				// refresh.
				Pic.refreshSocketStatus();

				// Arms are read at indexes 0, 1 and 2. The third line has no trailing newline.
				info.AppendFormat(
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_DiagArm1),
					Pic.LatestSensorData.getArmAmps(0));
				info.AppendLine();
				info.AppendFormat(
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_DiagArm2),
					Pic.LatestSensorData.getArmAmps(1));
				info.AppendLine();
				info.AppendFormat(
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_DiagArm3),
					Pic.LatestSensorData.getArmAmps(2));
				// Overwrites whatever the counters view left in the shared box.
				PicStatusLabel.Text = info.ToString();

				// Only the first showing switches this button to Refresh and reveals
				// CloseDiagButton. If the counters view already made the box visible, this block
				// is skipped and the button keeps its Diagnostics caption.
				if (!PicStatusLabel.Visible)
				{
					PicStatusLabel.Visible = true;
					PicStatusButton.Text =
						DeluxeStrings.GetLocalizedString(
						DeluxeStrings.Strings.Admin_Refresh);
					CloseDiagButton.Visible = true;
				}
			} // if Pic is not null
		} // private void UpdatePicStatus

		/// <summary>
		/// The UpdateCounterStatus.
		/// </summary>
		private void UpdateCounterStatus()
		{
			// Every counter field and the panel dictionary are dereferenced here, so each must be
			// assigned before the Counters button is pressed.
			StringBuilder info = new StringBuilder();

			// Counts are minutes. For example, a RunTime of 125 shows as 02:05.
			info.AppendFormat(
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_CountRunTime),
				FormatTimespan(TimeSpan.FromMinutes(_RunTime.Count)));
			info.AppendLine();
			info.AppendFormat(
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_CountOperatingTime),
				FormatTimespan(TimeSpan.FromMinutes(_OperationTime.Count)));
			info.AppendLine();
			info.AppendFormat(
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_CountLWTreatments),
				_NorbevelUsedCount.Count);
			info.AppendLine();
			info.AppendFormat(
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_CountDKTreatments),
				_DermaKineticsUsedCount.Count);
			// Each panel gets its own line. AppendLine comes before each entry, so the text never
			// ends with a blank line. The order follows the dictionary's enumeration.
			foreach (string name in _panelCounters.Keys)
			{
				IncrementCounter counter =
					_panelCounters[name];
				info.AppendLine();
				info.AppendFormat(
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_CountPanelTime),
					name,
					FormatTimespan(TimeSpan.FromMinutes(counter.Count)));
			}

			// Shares the box with the diagnostics view, replacing its text.
			PicStatusLabel.Text = info.ToString();

			// As in UpdatePicStatus, only the first showing changes this button to Refresh and
			// shows CloseDiagButton.
			if (!PicStatusLabel.Visible)
			{
				PicStatusLabel.Visible = true;
				CounterButton.Text =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_Refresh);
				CloseDiagButton.Visible = true;
			}
		}

		/// <summary>
		/// The FormatTimespan.
		/// </summary>
		/// <param name="timeSpan">The timeSpan<see cref="TimeSpan"/>.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private static String FormatTimespan(
			TimeSpan timeSpan)
		{
			// Hours come from Math.Floor(TotalHours), so they are not capped at 24; minutes are
			// the 0–59 part. For example, 1500 minutes gives "25:00" and 125 minutes gives
			// "02:05".
			return string.Format(
				"{0:00}:{1:00}",
				Math.Floor(timeSpan.TotalHours),
				timeSpan.Minutes);
		}

		/// <summary>
		/// The GetOldPIN.
		/// </summary>
		/// <param name="alternatePIN">The alternatePIN<see cref="string"/>.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		private bool GetOldPIN(string alternatePIN)
		{
			// Returns true if the entry equals the admin PIN, the Backdoor value, or a non-empty
			// alternatePIN. Cancel returns false.
			using (LanraTec.Keypad keypad = new LanraTec.Keypad())
			{
				keypad.Owner = this;
				Point freshPoint = new Point();
				freshPoint.X = (Width - keypad.Width) / 2;
				freshPoint.Y = (Height - keypad.Height) / 2;
				keypad.Location = freshPoint;

				keypad.PasswordMode = true;
				keypad.Prompt =
					DeluxeStrings.GetLocalizedString(
					DeluxeStrings.Strings.Admin_PINCurrent);
				if (keypad.ShowDialog() == DialogResult.Cancel)
					return false;

				// The emptiness check means an empty alternate value never matches an empty entry
				// through that branch.
				if (keypad.Value == DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.AdminPIN) ||
					keypad.Value == this.Backdoor ||
					(!String.IsNullOrEmpty(alternatePIN) &&
					keypad.Value == alternatePIN))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// The CloseButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void CloseButton_Click(object sender, EventArgs e)
		{
			// Stops the one-second timer before the form is hidden.
			_tickTock.Enabled = false;

			// If we're modal, set the dialog result to OK.  Otherwise,
			// do nothing.  Form.Close is less subtle.
			DialogResult = DialogResult.OK;

			// Hide rather than Close leaves the form and its controls alive for the owner.
			Hide();
		}

		/// <summary>
		/// The CloseButton2_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void CloseButton2_Click(object sender, EventArgs e)
		{
			// Does the same steps as CloseButton_Click.
			_tickTock.Enabled = false;

			// If we're modal, set the dialog result to OK.  Otherwise,
			// do nothing.  Form.Close is less subtle.
			DialogResult = DialogResult.OK;

			Hide();
		}

        /// <summary>
        /// The AddUSBTreatmentsOKButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void AddUSBTreatmentsOKButton_Click(object sender, EventArgs e)
        {
            // Clears the overlay first so it is not showing if the form is displayed again.
            AddUSBTreatmentsOKButton.Visible = false;
            AddUSBTreatmentsCancelButton.Visible = false;
            AddUSBTreatmentsForm.Visible = false;
            _tickTock.Enabled = false;
            // If we're modal, set the dialog result to OK.  Otherwise,
            // do nothing.  Form.Close is less subtle.
            DialogResult = DialogResult.OK;
            // The admin form is hidden before the owner looks for USB treatments.
            Hide();
            // Owner must be a MainForm; any other owner makes the cast throw, and a null owner
            // fails on the call.
            MainForm parentForm = (MainForm)Owner;
            parentForm.CheckForUSBTreatments();
        }

        /// <summary>
        /// The AddUSBTreatmentsCancelButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void AddUSBTreatmentsCancelButton_Click(object sender, EventArgs e)
        {
            // Only hides the overlay; the admin form stays open.
            AddUSBTreatmentsOKButton.Visible = false;
            AddUSBTreatmentsCancelButton.Visible = false;
            AddUSBTreatmentsForm.Visible = false;
        }

        /// <summary>
        /// Hides the confirmation, shows UpdatingDialog, then starts the update script through
        /// sudo. It does not wait for the script.
        /// </summary>
        private void UpdateFormOKButton_Click(object sender, EventArgs e)
        {
            UpdateFormOKButton.Visible = false;
            UpdateFormCancelButton.Visible = false;
            UpdateForm.Visible = false;
            UpdatingDialog.Visible = true;

            // UseShellExecute false starts sudo directly with the given arguments, and
            // CreateNoWindow asks for no console window.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "sudo";
            startInfo.Arguments = "sh /home/pi/Norbevel/lwupdate";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            // Nothing here reads the scripts' output, so it goes to this program's own output: a
            // redirected pipe that nobody reads fills up and stops the script.
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            // Dispose releases only this program's Process handle; the script keeps running. If
            // sudo cannot be started, Process.Start throws, and nothing here catches it.
            Process.Start(startInfo).Dispose();
        }

        /// <summary>
        /// Dismisses the update overlay without running anything.
        /// </summary>
        private void UpdateFormCancelButton_Click(object sender, EventArgs e)
        {
            UpdateFormOKButton.Visible = false;
            UpdateFormCancelButton.Visible = false;
            UpdateForm.Visible = false;
        }

		/// <summary>
		/// The RefreshPicStatusButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void RefreshPicStatusButton_Click(object sender, EventArgs e)
		{
			// Wired to PicStatusButton, so the same button first shows diagnostics and then
			// refreshes them.
			UpdatePicStatus();
		}

		/// <summary>
		/// The CloseDiagButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void CloseDiagButton_Click(object sender, EventArgs e)
		{
			// Hides the shared box and resets both captions, since either view may have changed
			// its button to Refresh.
			PicStatusLabel.Visible = false;
			PicStatusButton.Text =
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_DiagnosticButton);
			CounterButton.Text =
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_CountersButton);
			// CloseDiagButton hides itself; the next view shown makes it visible again.
			CloseDiagButton.Visible = false;
		}

		/// <summary>
		/// The CounterButton_Click.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void CounterButton_Click(object sender, EventArgs e)
		{
			// Wired to CounterButton; each click rebuilds the counter text from the current
			// counts.
			UpdateCounterStatus();
		}

		/// <summary>
		/// The Languages_SelectedIndexChanged.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="e">The e<see cref="EventArgs"/>.</param>
		private void Languages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// startup event?
			if (Languages.Tag != null && (string)Languages.Tag == "init")
				return;

			// Reached only for user changes, because AdminForm_Load sets the "init" tag while it
			// fills and selects the list.
			string localize = (string)Languages.SelectedItem;
			// The runtime language switches first and the choice is then saved, so the setting
			// survives a restart.
			DeluxeStrings.Language = localize;
			DeluxeConfig.SetConfigValue(DeluxeConfig.Settings.Language, localize);
			DeluxeConfig.SaveConfiguration();
			// The warning strings are fetched after the switch, so they appear in the new
			// language. Captions already on screen keep the old language.
			System.Windows.Forms.MessageBox.Show(
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_LanguageWarning),
				DeluxeStrings.GetLocalizedString(
				DeluxeStrings.Strings.Admin_LanguageWarningTitle));
		}

        /// <summary>
        /// Shows the Advanced overlay and its three buttons above every other control. Each
        /// button's handler hides all four.
        /// </summary>
        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            AdvancedForm.Visible = true;
            AdvancedForm.BringToFront();
            AdvancedFormCalibrateButton.Visible = true;
            AdvancedFormCalibrateButton.BringToFront();
            AdvancedFormResetButton.Visible = true;
            AdvancedFormResetButton.BringToFront();
            AdvancedFormCancelButton.Visible = true;
            AdvancedFormCancelButton.BringToFront();
        }

        /// <summary>
        /// Hides the overlay, then starts the calibration script through sudo without waiting for
        /// it.
        /// </summary>
        private void AdvancedFormCalibrateButton_Click(object sender, EventArgs e)
        {
            AdvancedFormCalibrateButton.Visible = false;
            AdvancedFormResetButton.Visible = false;
            AdvancedFormCancelButton.Visible = false;
            AdvancedForm.Visible = false;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "sudo";
            startInfo.Arguments = "sh /home/pi/Norbevel/calibration";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            Process.Start(startInfo).Dispose();
        }

        /// <summary>
        /// Runs the reset script inside a terminal window started through sudo, so its output can
        /// be seen on screen.
        /// </summary>
        private void AdvancedFormResetButton_Click(object sender, EventArgs e)
        {
            AdvancedFormCalibrateButton.Visible = false;
            AdvancedFormResetButton.Visible = false;
            AdvancedFormCancelButton.Visible = false;
            AdvancedForm.Visible = false;

            // Same start settings as the other script launches; the Process handle is released
            // right away.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "sudo";
            startInfo.Arguments = "lxterminal -e sh /home/pi/Norbevel/reset";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            Process.Start(startInfo).Dispose();
        }

        private void AdvancedFormCancelButton_Click(object sender, EventArgs e)
        {
            AdvancedFormCalibrateButton.Visible = false;
            AdvancedFormResetButton.Visible = false;
            AdvancedFormCancelButton.Visible = false;
            AdvancedForm.Visible = false;
        }

        /// <summary>
        /// Opens a terminal through sudo, which runs it with root rights unless sudo is set up
        /// otherwise.
        /// </summary>
        private void TerminalButton_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "sudo";
            startInfo.Arguments = "lxterminal";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            Process.Start(startInfo).Dispose();
        }

        /// <summary>
        /// Shows the cursor overlay and its buttons above every other control.
        /// </summary>
        private void CursorButton_Click(object sender, EventArgs e)
        {
            ToggleCursorForm.Visible = true;
            ToggleCursorForm.BringToFront();
            ToggleCursorFormOKButton.Visible = true;
            ToggleCursorFormOKButton.BringToFront();
            ToggleCursorFormCancelButton.Visible = true;
            ToggleCursorFormCancelButton.BringToFront();
        }

        /// <summary>
        /// Starts the cursor script but leaves the overlay visible; it goes away only through the
        /// Cancel handler.
        /// </summary>
        private void ToggleCursorFormOKButton_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "sudo";
            startInfo.Arguments = "sh /home/pi/Norbevel/cursor";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            Process.Start(startInfo).Dispose();
        }

        /// <summary>
        /// Hides the cursor overlay without running the script.
        /// </summary>
        private void ToggleCursorFormCancelButton_Click(object sender, EventArgs e)
        {
            ToggleCursorFormOKButton.Visible = false;
            ToggleCursorFormCancelButton.Visible = false;
            ToggleCursorForm.Visible = false;
        }

		/// <summary>
		/// The Dispose.
		/// </summary>
		/// <param name="disposing">The disposing<see cref="bool"/>.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when the form is disposed explicitly.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Each control was given its own Bitmap instance, so disposing one image never affects
			// another control. Only direct children of the form are visited.
			if (disposing)
			{
				// The bitmaps loaded in InitializeComponent are released with the form.
				foreach (Control control in Controls)
					if (control is ButtonBase && ((ButtonBase)control).Image != null)
						((ButtonBase)control).Image.Dispose();
					else if (control is PictureBox && ((PictureBox)control).Image != null)
						((PictureBox)control).Image.Dispose();
				// The background bitmap, also created in InitializeComponent, is disposed here,
				// since the control loop covers only button and PictureBox images.
				BackgroundImage.Dispose();
			}
			// Base disposal then disposes the child controls themselves.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The InitializeComponent.
		/// </summary>
		private void InitializeComponent()
		{
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.PicStatusLabel = new System.Windows.Forms.TextBox();
			this.DermaKineticsLabel = new System.Windows.Forms.Label();
			this.NorbevelLabel = new System.Windows.Forms.Label();
			this.NorbevelCount = new System.Windows.Forms.Label();
			this.VersionLabel = new System.Windows.Forms.Label();
			this.DermaKineticsCount = new System.Windows.Forms.Label();
			this.Languages = new System.Windows.Forms.ComboBox();
			this.LanguageLabel = new System.Windows.Forms.Label();
			this.CloseDiagButton = new System.Windows.Forms.Button();
			this.CounterButton = new System.Windows.Forms.Button();
			this.PicStatusButton = new System.Windows.Forms.Button();
			this.CloseButton = new System.Windows.Forms.Button();
			this.AddTreatmentsButton = new System.Windows.Forms.Button();
			this.AddUSBTreatmentsButton = new System.Windows.Forms.Button();
			this.UpdateButton = new System.Windows.Forms.Button();
			this.NewUserPINButton = new System.Windows.Forms.Button();
			this.NewPINButton = new System.Windows.Forms.Button();
			this.CursorButton = new System.Windows.Forms.Button();
			this.AdvancedButton = new System.Windows.Forms.Button();
			this.TerminalButton = new System.Windows.Forms.Button();
			this.AddUSBTreatmentsForm = new System.Windows.Forms.PictureBox();
			this.UpdateForm = new System.Windows.Forms.PictureBox();
			this.AddUSBTreatmentsOKButton = new System.Windows.Forms.Button();
			this.AddUSBTreatmentsCancelButton = new System.Windows.Forms.Button();
			this.UpdateFormOKButton = new System.Windows.Forms.Button();
			this.UpdateFormCancelButton = new System.Windows.Forms.Button();
            this.ToggleCursorForm = new System.Windows.Forms.PictureBox();
            this.ToggleCursorFormOKButton = new System.Windows.Forms.Button();
            this.ToggleCursorFormCancelButton = new System.Windows.Forms.Button();
            this.AdvancedForm = new System.Windows.Forms.PictureBox();
            this.AdvancedFormCalibrateButton = new System.Windows.Forms.Button();
            this.AdvancedFormResetButton = new System.Windows.Forms.Button();
            this.AdvancedFormCancelButton = new System.Windows.Forms.Button();
            this.UpdatingDialog = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();

            #region PicStatusLabel

            this.PicStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PicStatusLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.PicStatusLabel.Location = new System.Drawing.Point(20, 40);
			this.PicStatusLabel.Multiline = true;
			this.PicStatusLabel.Name = "PicStatusLabel";
			this.PicStatusLabel.ReadOnly = true;
			this.PicStatusLabel.Size = new System.Drawing.Size(626, 284);
			this.PicStatusLabel.Visible = false;

            #endregion
            #region DermaKineticsLabel

            this.DermaKineticsLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.DermaKineticsLabel.BackColor = System.Drawing.Color.Transparent;
            this.DermaKineticsLabel.ForeColor = System.Drawing.Color.Black;
            this.DermaKineticsLabel.Location = new System.Drawing.Point(30, 80);
			this.DermaKineticsLabel.Name = "DermaKineticsLabel";
			this.DermaKineticsLabel.Size = new System.Drawing.Size(410, 25);
			this.DermaKineticsLabel.Text = "Topical Light Infusion Treatments:";
			this.DermaKineticsLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            
            #endregion
            #region Norbevel Label

            this.NorbevelLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.NorbevelLabel.BackColor = System.Drawing.Color.Transparent;
            this.NorbevelLabel.ForeColor = System.Drawing.Color.Black;
            this.NorbevelLabel.Location = new System.Drawing.Point(30, 50);
			this.NorbevelLabel.Name = "NorbevelLabel";
			this.NorbevelLabel.Size = new System.Drawing.Size(410, 25);
			this.NorbevelLabel.Text = "NORBEVEL Treatments:";
			this.NorbevelLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            #endregion
            #region VersionLabel

            this.VersionLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.VersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.VersionLabel.ForeColor = System.Drawing.Color.White;
            this.VersionLabel.Location = new System.Drawing.Point(670, 456);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new System.Drawing.Size(120, 25);
			this.VersionLabel.Text =
				"Version " +
				Assembly.GetExecutingAssembly().GetName().Version.ToString();
            
            #endregion
            #region NorbevelCount

            this.NorbevelCount.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.NorbevelCount.BackColor = System.Drawing.Color.Transparent;
            this.NorbevelCount.ForeColor = System.Drawing.Color.Black;
            this.NorbevelCount.Location = new System.Drawing.Point(420, 50);
			this.NorbevelCount.Name = "NorbevelCount";
			this.NorbevelCount.Size = new System.Drawing.Size(102, 25);
            
            #endregion
            #region DermaKineticsCount

            this.DermaKineticsCount.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
			this.DermaKineticsCount.BackColor = System.Drawing.Color.Transparent;
            this.DermaKineticsCount.ForeColor = System.Drawing.Color.Black;
            this.DermaKineticsCount.Location = new System.Drawing.Point(420, 80);
			this.DermaKineticsCount.Name = "DermaKineticsCount";
			this.DermaKineticsCount.Size = new System.Drawing.Size(102, 25);
            
            #endregion
            #region Languages

            this.Languages.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.Languages.Location = new System.Drawing.Point(41, 433);
			this.Languages.Name = "Languages";
			this.Languages.Size = new System.Drawing.Size(151, 35);
			this.Languages.TabIndex = 20;
			this.Languages.SelectedIndexChanged += new System.EventHandler(this.Languages_SelectedIndexChanged);
            
            #endregion
            #region LanguageLabel

            this.LanguageLabel.Location = new System.Drawing.Point(41, 410);
			this.LanguageLabel.Name = "LanguageLabel";
			this.LanguageLabel.Size = new System.Drawing.Size(151, 20);
			this.LanguageLabel.Text = "Language";
            
            #endregion
            #region CloseDiagButton

            this.CloseDiagButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.CloseDiagButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CloseDiagButton.Location = new System.Drawing.Point(526, 336);
			this.CloseDiagButton.Name = "CloseDiagButton";
			this.CloseDiagButton.Size = new System.Drawing.Size(120, 40);
            this.CloseDiagButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.CloseDiagButton.Visible = false;
			this.CloseDiagButton.Text = "Close Diags";
			this.CloseDiagButton.Click += new System.EventHandler(this.CloseDiagButton_Click);
            
            #endregion
            #region CounterButton

            this.CounterButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.CounterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CounterButton.Location = new System.Drawing.Point(670, 248);
			this.CounterButton.Name = "CounterButton";
			this.CounterButton.Size = new System.Drawing.Size(120, 40);
            this.CounterButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.CounterButton.Text = "Counters";
			this.CounterButton.Click += new System.EventHandler(this.CounterButton_Click);
            
            #endregion
            #region PicStatusButton

            this.PicStatusButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.PicStatusButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PicStatusButton.Location = new System.Drawing.Point(670, 300);
			this.PicStatusButton.Name = "PicStatusButton";
			this.PicStatusButton.Size = new System.Drawing.Size(120, 40);
            this.PicStatusButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.PicStatusButton.Text = "Diagnostics";
            this.PicStatusButton.Click += new System.EventHandler(this.RefreshPicStatusButton_Click);
            
            #endregion
            #region CloseButton

            this.CloseButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_200_40_lw.png");
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.Location = new System.Drawing.Point(18, 432);
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new System.Drawing.Size(200, 40);
            this.CloseButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.CloseButton.Text = "Close";
			this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            
            #endregion
            #region AddTreatmentsButton

            this.AddTreatmentsButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_200_40_lw.png");
			this.AddTreatmentsButton.Location = new System.Drawing.Point(18, 336);
			this.AddTreatmentsButton.Name = "AddTreatmentsButton";
			this.AddTreatmentsButton.Size = new System.Drawing.Size(200, 40);
            this.AddTreatmentsButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.AddTreatmentsButton.Text = "Add Manual Treatments";
			this.AddTreatmentsButton.Click += new System.EventHandler(this.AddTreatmentsButton_Click);
            
            #endregion
            #region AddUSBTreatmentsButton

            this.AddUSBTreatmentsButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_200_40_lw.png");
			this.AddUSBTreatmentsButton.Location = new System.Drawing.Point(18, 384);
			this.AddUSBTreatmentsButton.Name = "AddUSBTreatmentsButton";
			this.AddUSBTreatmentsButton.Size = new System.Drawing.Size(200, 40);
            this.AddUSBTreatmentsButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.AddUSBTreatmentsButton.Text = "Add USB Treatments";
			this.AddUSBTreatmentsButton.Click += new System.EventHandler(this.AddUSBTreatmentsButton_Click);
            
            #endregion
            #region UpdateButton

            this.UpdateButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.UpdateButton.Location = new System.Drawing.Point(670, 352);
			this.UpdateButton.Name = "UpdateButton";
			this.UpdateButton.Size = new System.Drawing.Size(120, 40);
            this.UpdateButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.UpdateButton.Text = "Update";
			this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            
            #endregion
            #region CursorButton

            this.CursorButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.CursorButton.Location = new System.Drawing.Point(670, 404);
			this.CursorButton.Name = "CursorButton";
			this.CursorButton.Size = new System.Drawing.Size(120, 40);
            this.CursorButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.CursorButton.Text = "Toggle Cursor";
            this.CursorButton.Click += new System.EventHandler(this.CursorButton_Click);
            
            #endregion
            #region NewUserPINButton

            this.NewUserPINButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.NewUserPINButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.NewUserPINButton.Location = new System.Drawing.Point(670, 92);
			this.NewUserPINButton.Name = "NewUserPINButton";
			this.NewUserPINButton.Size = new System.Drawing.Size(120, 40);
            this.NewUserPINButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.NewUserPINButton.Text = "User PIN";
			this.NewUserPINButton.Click += new System.EventHandler(this.NewUserPINButton_Click);
            
            #endregion
            #region NewPINButton

            this.NewPINButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.NewPINButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.NewPINButton.Location = new System.Drawing.Point(670, 40);
			this.NewPINButton.Name = "NewPINButton";
			this.NewPINButton.Size = new System.Drawing.Size(120, 40);
            this.NewPINButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.NewPINButton.Text = "Admin PIN";
			this.NewPINButton.Click += new System.EventHandler(this.NewPINButton_Click);
            
            #endregion
            #region AdvancedButton

            this.AdvancedButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.AdvancedButton.Location = new System.Drawing.Point(670, 144);
            this.AdvancedButton.Name = "AdvancedButton";
            this.AdvancedButton.Size = new System.Drawing.Size(120, 40);
            this.AdvancedButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.AdvancedButton.Text = "Advanced";
            this.AdvancedButton.Click += new System.EventHandler(this.AdvancedButton_Click);
            
            #endregion
            #region TerminalButton

            this.TerminalButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_40_lw.png");
            this.TerminalButton.Location = new System.Drawing.Point(670, 196);
			this.TerminalButton.Name = "TerminalButton";
			this.TerminalButton.Size = new System.Drawing.Size(120, 40);
            this.TerminalButton.Font = new System.Drawing.Font("Arial", 12, FontStyle.Bold);
            this.TerminalButton.Text = "Terminal";
			this.TerminalButton.Click += new System.EventHandler(this.TerminalButton_Click);
            
            #endregion
            #region AddUSBTreatmentsForm

            this.AddUSBTreatmentsForm.Image = new Bitmap(@"/home/pi/Norbevel/graphics/dialog/dialogAddUSBTreatments.png");
            this.AddUSBTreatmentsForm.Location = new System.Drawing.Point(146, 113);
            this.AddUSBTreatmentsForm.Name = "AddUSBTreatmentsForm";
            this.AddUSBTreatmentsForm.Size = new System.Drawing.Size(509, 256);
            this.AddUSBTreatmentsForm.Visible = false;
            
            #endregion
            #region UpdateForm

            this.UpdateForm.Image = new Bitmap(@"/home/pi/Norbevel/graphics/dialog/dialogProgramUpdate.png");
            this.UpdateForm.Location = new System.Drawing.Point(146, 113);
            this.UpdateForm.Name = "UpdateForm";
            this.UpdateForm.Size = new System.Drawing.Size(509, 256);
            this.UpdateForm.Visible = false;
            
            #endregion
            #region AddUSBTreatmentsOKButton

            this.AddUSBTreatmentsOKButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.AddUSBTreatmentsOKButton.Location = new System.Drawing.Point(278, 300);
            this.AddUSBTreatmentsOKButton.Name = "AddUSBTreatmentsOKButton";
            this.AddUSBTreatmentsOKButton.Size = new System.Drawing.Size(120, 50);
            this.AddUSBTreatmentsOKButton.Visible = false;
            this.AddUSBTreatmentsOKButton.Text = "OK";
            this.AddUSBTreatmentsOKButton.Click += new System.EventHandler(this.AddUSBTreatmentsOKButton_Click);
            
            #endregion
            #region AddUSBTreatmentsCancelButton

            this.AddUSBTreatmentsCancelButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.AddUSBTreatmentsCancelButton.Location = new System.Drawing.Point(424, 300);
            this.AddUSBTreatmentsCancelButton.Name = "AddUSBTreatmentsCancelButton";
            this.AddUSBTreatmentsCancelButton.Size = new System.Drawing.Size(120, 50);
            this.AddUSBTreatmentsCancelButton.Visible = false;
            this.AddUSBTreatmentsCancelButton.Text = "Cancel";
            this.AddUSBTreatmentsCancelButton.Click += new System.EventHandler(this.AddUSBTreatmentsCancelButton_Click);
            
            #endregion
            #region UpdateFormOKButton

            this.UpdateFormOKButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.UpdateFormOKButton.Location = new System.Drawing.Point(278, 300);
            this.UpdateFormOKButton.Name = "UpdateFormOKButton";
            this.UpdateFormOKButton.Size = new System.Drawing.Size(120, 50);
            this.UpdateFormOKButton.Visible = false;
            this.UpdateFormOKButton.Text = "OK";
            this.UpdateFormOKButton.Click += new System.EventHandler(this.UpdateFormOKButton_Click);
            
            #endregion
            #region UpdateFormCancelButton

            this.UpdateFormCancelButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.UpdateFormCancelButton.Location = new System.Drawing.Point(424, 300);
            this.UpdateFormCancelButton.Name = "UpdateFormCancelButton";
            this.UpdateFormCancelButton.Size = new System.Drawing.Size(120, 50);
            this.UpdateFormCancelButton.Visible = false;
            this.UpdateFormCancelButton.Text = "Cancel";
            this.UpdateFormCancelButton.Click += new System.EventHandler(this.UpdateFormCancelButton_Click);
            
            #endregion
            #region ToggleCursorForm

            this.ToggleCursorForm.Image = new Bitmap(@"/home/pi/Norbevel/graphics/dialog/dialogToggleCursor.png");
            this.ToggleCursorForm.Location = new System.Drawing.Point(146, 113);
            this.ToggleCursorForm.Name = "ToggleCursorForm";
            this.ToggleCursorForm.Size = new System.Drawing.Size(509, 256);
            this.ToggleCursorForm.Visible = false;
            
            #endregion
            #region ToggleCursorFormOKButton

            this.ToggleCursorFormOKButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.ToggleCursorFormOKButton.Location = new System.Drawing.Point(278, 300);
            this.ToggleCursorFormOKButton.Name = "ToggleCursorFormOKButton";
            this.ToggleCursorFormOKButton.Size = new System.Drawing.Size(120, 50);
            this.ToggleCursorFormOKButton.Visible = false;
            this.ToggleCursorFormOKButton.Text = "OK";
            this.ToggleCursorFormOKButton.Click += new System.EventHandler(this.ToggleCursorFormOKButton_Click);
            
            #endregion
            #region ToggleCrsorFormCancelButton

            this.ToggleCursorFormCancelButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.ToggleCursorFormCancelButton.Location = new System.Drawing.Point(424, 300);
            this.ToggleCursorFormCancelButton.Name = "ToggleCursorFormCancelButton";
            this.ToggleCursorFormCancelButton.Size = new System.Drawing.Size(120, 50);
            this.ToggleCursorFormCancelButton.Visible = false;
            this.ToggleCursorFormCancelButton.Text = "Cancel";
            this.ToggleCursorFormCancelButton.Click += new System.EventHandler(this.ToggleCursorFormCancelButton_Click);
            
            #endregion

            #region AdvancedForm

            this.AdvancedForm.Image = new Bitmap(@"/home/pi/Norbevel/graphics/dialog/dialogCalibrate.png");
            this.AdvancedForm.Location = new System.Drawing.Point(146, 113);
            this.AdvancedForm.Name = "AdvancedForm";
            this.AdvancedForm.Size = new System.Drawing.Size(509, 256);
            this.AdvancedForm.Visible = false;

            #endregion
            #region AdvancedFormCalibrateButton

            this.AdvancedFormCalibrateButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.AdvancedFormCalibrateButton.Location = new System.Drawing.Point(185, 300);
            this.AdvancedFormCalibrateButton.Name = "AdvancedFormCalibrateButton";
            this.AdvancedFormCalibrateButton.Size = new System.Drawing.Size(120, 50);
            this.AdvancedFormCalibrateButton.Visible = false;
            this.AdvancedFormCalibrateButton.Text = "Screen Calibration";
            this.AdvancedFormCalibrateButton.Click += new System.EventHandler(this.AdvancedFormCalibrateButton_Click);

            #endregion
            #region AdvancedFormResetButton

            this.AdvancedFormResetButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.AdvancedFormResetButton.Location = new System.Drawing.Point(340, 300);
            this.AdvancedFormResetButton.Name = "AdvancedFormResetButton";
            this.AdvancedFormResetButton.Size = new System.Drawing.Size(120, 50);
            this.AdvancedFormResetButton.Visible = false;
            this.AdvancedFormResetButton.Text = "Reset Script";
            this.AdvancedFormResetButton.Click += new System.EventHandler(this.AdvancedFormResetButton_Click);

            #endregion
            #region AdvancedFormCancelButton

            this.AdvancedFormCancelButton.Image = new Bitmap(@"/home/pi/Norbevel/graphics/buttons/button_120_50_grey.png");
            this.AdvancedFormCancelButton.Location = new System.Drawing.Point(495, 300);
            this.AdvancedFormCancelButton.Name = "AdvancedFormCancelButton";
            this.AdvancedFormCancelButton.Size = new System.Drawing.Size(120, 50);
            this.AdvancedFormCancelButton.Visible = false;
            this.AdvancedFormCancelButton.Text = "Cancel";
            this.AdvancedFormCancelButton.Click += new System.EventHandler(this.AdvancedFormCancelButton_Click);

            #endregion
            #region UpdatingDialog

            this.UpdatingDialog.Image = new Bitmap(@"/home/pi/Norbevel/graphics/dialog/dialogUpdating.png");
            this.UpdatingDialog.Location = new System.Drawing.Point(200, 140);
            this.UpdatingDialog.Name = "UpdatingDialog";
            this.UpdatingDialog.Size = new System.Drawing.Size(400, 200);
            this.UpdatingDialog.Visible = false;

            #endregion

            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.BackgroundImage = new Bitmap(@"/home/pi/Norbevel/graphics/backgrounds/backConfig.png");
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ControlBox = false;
            this.Controls.Add(this.LanguageLabel);
            this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.Languages);
            this.Controls.Add(this.PicStatusLabel);
            this.Controls.Add(this.CloseDiagButton);
			this.Controls.Add(this.CounterButton);
			this.Controls.Add(this.PicStatusButton);
			this.Controls.Add(this.CloseButton);
			this.Controls.Add(this.AddTreatmentsButton);
			this.Controls.Add(this.AddUSBTreatmentsButton);
			this.Controls.Add(this.UpdateButton);
			this.Controls.Add(this.NewUserPINButton);
			this.Controls.Add(this.NewPINButton);
            this.Controls.Add(this.AdvancedButton);
			this.Controls.Add(this.TerminalButton);
            this.Controls.Add(this.CursorButton);
			this.Controls.Add(this.NorbevelCount);
			this.Controls.Add(this.NorbevelLabel);
			this.Controls.Add(this.DermaKineticsCount);
			this.Controls.Add(this.DermaKineticsLabel);
			this.Controls.Add(this.AddUSBTreatmentsForm);
            this.Controls.Add(this.UpdateForm);
            this.Controls.Add(this.AddUSBTreatmentsOKButton);
			this.Controls.Add(this.AddUSBTreatmentsCancelButton);
            this.Controls.Add(this.UpdateFormOKButton);
            this.Controls.Add(this.UpdateFormCancelButton);
            this.Controls.Add(this.ToggleCursorForm);
            this.Controls.Add(this.ToggleCursorFormOKButton);
            this.Controls.Add(this.ToggleCursorFormCancelButton);
            this.Controls.Add(this.AdvancedForm);
            this.Controls.Add(this.AdvancedFormCalibrateButton);
            this.Controls.Add(this.AdvancedFormResetButton);
            this.Controls.Add(this.AdvancedFormCancelButton);
            this.Controls.Add(this.UpdatingDialog);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdminForm";
			this.Text = "AdminForm";
			this.Load += new System.EventHandler(this.AdminForm_Load);
			this.ResumeLayout(false);
		}
	}
}
