using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Norbevel.Deluxe.UI
{
	/// <summary>
	/// Static store of the screen texts, keyed by enum member name. Each text starts as its enum
	/// description and can be overridden at run time; the store is rebuilt empty whenever the
	/// language changes.
	/// </summary>
	public class DeluxeStrings
	{
		/// <summary>
		/// Members are looked up by name, so renaming one changes its key in any saved language
		/// file. Placeholders such as {0} and {1:00} are format arguments, so a translation must
		/// keep the same placeholder numbers.
		/// </summary>
		public enum Strings
		{
			//
			// Framework -- keep at top of file
			//
			[EnumDescription("Do you want to reboot?")]
			Shell_RebootMessage,
			[EnumDescription("Unexpected Error")]
			Title_UnexpectedError,
			[EnumDescription("Starting")]
			Shell_Starting,
			[EnumDescription("Please Restart")]
			Shell_Restart,

			//
			//login PINs, passcode functions
			//
			[EnumDescription("Enter Admin PIN")]
			Enter_Admin_PIN,
			[EnumDescription("Enter PIN")]
			Enter_PIN,

			//
			//update functions
			//
			[EnumDescription("Checking for update")]
			Update_Checking,
			[EnumDescription("There is an update available on the flash drive.\r\n"+
			                 "\n"+
			                 "Do you want to install it?")]
			Update_InstallQuestion,
			[EnumDescription("Update Available")]
			Update_Available,
			[EnumDescription("Unpacking update")]
			Update_Unpacking,
			[EnumDescription("Checking update version")]
			Update_CheckingVersion,
			[EnumDescription("Update files are the same as or older than " +
			                 "the installed version. " +
			                 "Do you want to install the them anyway?")]
			Update_NotNewVersion,
			[EnumDescription("Previous Version")]
			Update_NotNewVersionTitle,
			[EnumDescription("Archiving current version")]
			Update_Archiving,
			[EnumDescription("Applying update")]
			Update_Applying,
			[EnumDescription("Update complete")]
			Update_Complete,
			[EnumDescription("Error during update, rolling back changes")]
			Update_ErrorWithRollback,

			//
			//rollback functions
			//
			[EnumDescription("There was an unexpected problem running the program.  The previous version is available.\r\n" +
			                 "\n" +
			                 "Do you want to roll back to the previous version?")]
			Rollback_Question,
			[EnumDescription("Rollback Available")]
			Rollback_QuestionTitle,
			[EnumDescription("Rolling back the last update")]
			Rollback_RollingBack,
			[EnumDescription("Previous version restored, please reboot")]
			Rollback_Complete,

			//
			// Config File error messages
			//
			[EnumDescription("Error while saving configuration.")]
			Config_ErrorSaving,

			[EnumDescription("Error while loading configuration.")]
			Config_ErrorLoading,

			//
			//treatment-panel functions
			//
			[EnumDescription("No socket connected or no treatments")]
			Treatment_NoSocket,
			[EnumDescription("Cycles: {0}")]
			Treatment_Cycles,
			[EnumDescription("Total Run Time: {0}")]
			Treatment_RunTime,
			[EnumDescription("Time Remaining: {0}")]
			Treatment_TimeRemaining,
			[EnumDescription("Cycle: {0} of {1}")]
			Treatment_CyclesXofY,
			[EnumDescription("Paused")]
			Treatment_Paused,

			//
			//socket functions
			//
			[EnumDescription("Socket #{0}")]
			Socket_Number,
			[EnumDescription("Running {0}")]
			Socket_Running,
			[EnumDescription("Paused {0}")]
			Socket_Paused,
			[EnumDescription("No Treatment Available")]
			Socket_NoTreatments,

			//
			//treatment-step functions
			//
			[EnumDescription("RED")]
			Step_Red,
			[EnumDescription("BLUE")]
			Step_Blue,
			[EnumDescription("IR")]
			Step_IR,
			[EnumDescription("Pause")]
			Step_Pause,

			//
			//AddTreatmentDialog functions
			//
			[EnumDescription("Add Treatments")]
			AddTreatments_Title,
			[EnumDescription("Hardware #")]
			AddTreatments_CodeLabel,
			[EnumDescription("Unlock Code")]
			AddTreatments_UnlockLabel,
			[EnumDescription("Enter Unlock Code")]
			AddTreatments_UnlockButton,
			[EnumDescription("OK")]
			AddTreatments_OK,
			[EnumDescription("Cancel")]
			AddTreatments_Cancel,
			[EnumDescription("Invalid value")]
			AddTreatments_Invalid,

			//
			// Custom treatment panel strings
			//
			[EnumDescription("Customize '{0}' Treatment")]
			CustomTreatments_Title,
			[EnumDescription("LED1")]
			CustomTreatments_LED1Row,
			[EnumDescription("LED2")]
			CustomTreatments_LED2Row,
			[EnumDescription("Power %")]
			CustomTreatments_PowerColumn,
			[EnumDescription("Freq (Hz)")]
			CustomTreatments_FrequencyColumn,
			[EnumDescription("Duration")]
			CustomTreatments_DurationColumn,
			[EnumDescription("Minutes")]
			CustomTreatments_Minutes,
			[EnumDescription("Seconds")]
			CustomTreatments_Seconds,
			[EnumDescription("Cycles")]
			CustomTreatments_CyclesLabel,
			[EnumDescription("Start")]
			CustomTreatments_Start,
			[EnumDescription("Cancel")]
			CustomTreatments_Cancel,
			[EnumDescription("N/A")]
			CustomTreatments_NA,
			[EnumDescription("{0} %")]
			CustomTreatments_PowerButtonFormat,

			//
			//admin functions
			//
			[EnumDescription("Current Date && Time")]
			Admin_DateLabel,
			[EnumDescription("Change Date")]
			Admin_DateButton,
			[EnumDescription("Calibrate")]
			Admin_CalibrateButton,
			[EnumDescription("NORBEVEL Treatments:")]
			Admin_LWLabel,
			[EnumDescription("Topical Light Infusion Treatments:")]
			Admin_DKLabel,
			[EnumDescription("Add Treatments")]
			Admin_AddTreatButton,

			// new 2.0 buttons
			[EnumDescription("Volume:")]
			Admin_VolumeLabel,
			[EnumDescription("Admin PIN")]
			Admin_PINChangeAdminButton,
			[EnumDescription("User PIN")]
			Admin_PINChangeUserButton,
			[EnumDescription("<- Hide")]
			Admin_HideDetailsButton,
			[EnumDescription("Counters")]
			Admin_CountersButton,
			[EnumDescription("Diagnostics")]
			Admin_DiagnosticButton,
			[EnumDescription("Close")]
			Admin_CloseButton,

			[EnumDescription("System clock is wrong, please set to current date and time.")]
			Admin_ClockWarning,
			[EnumDescription("System Clock Error")]
			Admin_ClockWarningTitle,
			[EnumDescription("Unlimited")]
			Admin_UnlimitedTreatments,
			[EnumDescription("Unlock code was not valid.")]
			Admin_InvalidCode,
			[EnumDescription("Added unlimited {0} treatments")]
			Admin_AddingUnlimited,
			[EnumDescription("Revoked {0} treatments")]
			Admin_RevokedTreatments,
			[EnumDescription("Added {0} {1} treatments")]
			Admin_AddingTreatments,
			[EnumDescription("New PIN")]
			Admin_PINNew,
			[EnumDescription("New PIN Again")]
			Admin_PINNewAgain,
			[EnumDescription("PINs don't match")]
			Admin_PINNewNoMatch,
			[EnumDescription("That PIN matches an existing PIN, please use a different one.")]
			Admin_PINNewCollision,
			[EnumDescription("Current PIN")]
			Admin_PINCurrent,
			[EnumDescription("Refresh")]
			Admin_Refresh,

			//
			// Admin labels
			//
			[EnumDescription("First Use:\t\t\t\t{0}")]
			Admin_DiagFirstUse,
			[EnumDescription("Software Version:\t\t{0}")]
			Admin_DiagVersion,
			[EnumDescription("PIC Controller Application:\t{0}")]
			Admin_DiagPicApp,
			[EnumDescription("PIC Controller Version:\t\t{0}.{1:00}")]
			Admin_DiagPicVersion,
			[EnumDescription("PIC Controller Serial Num:\t{0}")]
			Admin_DiagPicSerial,
			[EnumDescription("ARM 1 sense:\t\t{0:0.000} Amps")]
			Admin_DiagArm1,
			[EnumDescription("ARM 2 sense:\t\t{0:0.000} Amps")]
			Admin_DiagArm2,
			[EnumDescription("ARM 3 sense:\t\t{0:0.000} Amps")]
			Admin_DiagArm3,
			[EnumDescription("SBC Power:\t\t{0:0.000} Amps")]
			Admin_DiagSBC,
			[EnumDescription("Input Power:\t\t{0:0.00} Volts")]
			Admin_DiagInputVolts,
			[EnumDescription("Temperature:\t\t{0:0.00} °C")]
			Admin_DiagTemperature,
			[EnumDescription("Total Run Time:\t\t{0}")]
			Admin_CountRunTime,
			[EnumDescription("Operation Time:\t\t{0}")]
			Admin_CountOperatingTime,
			[EnumDescription("NORBEVEL Treatments:\t{0}")]
			Admin_CountLWTreatments,
			[EnumDescription("TLi Treatments:\t{0}")]
			Admin_CountDKTreatments,
			[EnumDescription("{0} Time:\t\t{1}")]
			Admin_CountPanelTime,

			//language selection
			[EnumDescription("Language")]
			Admin_LanguageLabel,

			[EnumDescription("You must restart to apply changes.")]
			Admin_LanguageWarning,

			[EnumDescription("Language Change")]
			Admin_LanguageWarningTitle,

			//
			//MainWindow functions
			//
			[EnumDescription("Treatments")]
			Main_TreatmentLabel,
			[EnumDescription("Prev")]
			Main_PreviousButton,
			[EnumDescription("Next")]
			Main_NextButton,
			[EnumDescription("LW")]
			Main_ModeButtonLW,
			[EnumDescription("TLi")]
			Main_ModeButtonDK,
			[EnumDescription("Start")]
			Main_StartButton,
			[EnumDescription("Stop")]
			Main_StopButton,
			[EnumDescription("Are you sure you want to end this treatment?")]
			Main_StopQuestion,
			[EnumDescription("Stop Treatment")]
			Main_StopTitle,
			[EnumDescription("Pause")]
			Main_PauseButtonRunning,
			[EnumDescription("Resume")]
			Main_PauseButtonPaused,
			[EnumDescription("Resume {0}:{1:00}")]
			Main_PauseButtonPausedWithCountdown,
			[EnumDescription("Config")]
			Main_ConfigButton,
			[EnumDescription("Login")]
			Main_LoginButton,
			[EnumDescription("Logoff")]
			Main_LogoutButton,
			/// <summary>
			/// This is a DateTime format pattern, not display text, so a translation must still be
			/// a valid pattern.
			/// </summary>
			[EnumDescription("MM/dd/yyyy hh:mm:ss tt")]
			Main_TimeFormat,

			[EnumDescription("Unable to connect to Controller")]
			Main_Msg_NoPic,
			[EnumDescription("Version")]
			Main_Status_Version,
			[EnumDescription("PIC Version")]
			Main_Status_PicVersion,
			[EnumDescription("PIC Serial Num")]
			Main_Status_PicSerial,

			[EnumDescription("USB Treatment Refill")]
			Main_Msg_USBTreatmentAvailableTitle,
			[EnumDescription("{0} treatment refill available.")]
			Main_Msg_USBTreatmentAvailable,
			[EnumDescription("{0} treatments are already unlimited.")]
			Main_Msg_USBTreatAlreadyUnlimited,
			[EnumDescription("Refill has already been used.")]
			Main_Msg_USBTreatAlreadyUsed,
			[EnumDescription("Refill is invalid or has already been used.")]
			Main_Msg_USBTreatInvalid,
			[EnumDescription("No USB treatment file found. Check the USB and try again.")]
			Main_Msg_NoUSBTreat,

			[EnumDescription("No treatment selected.")]
			Main_NoSelection,
			[EnumDescription("Out of {0} treatments.")]
			Main_OutOfTreatments,
			[EnumDescription("{0} Treatments Remaining: {1}")]
			Main_TreatmentCount,

			//
			//popup keypad
			//
			[EnumDescription("OK")]
			Keypad_OK,
			[EnumDescription("Cancel")]
			Keypad_Cancel
		};

		/// <summary>
		/// Looks up a text, adding the English description on first use so that later reads, and
		/// any save, include it.
		/// </summary>
		public static string GetLocalizedString(DeluxeStrings.Strings str)
		{
			// The store is created lazily, so a first call before the language is set still works.
			if (_strings == null)
				LoadStrings();
			if (!_strings.ContainsKey(str.ToString())) {
				_strings.Add(str.ToString(), EnumHelper.GetDescription(str));
			}

			return _strings[str.ToString()];
		}

		/// <summary>
		/// DotNet encodes enum values, not sure why.  This overridden set
		/// allows us to replace the encoded string
		/// </summary>
		/// <param name="str">Key to replace</param>
		/// <param name="value">New string</param>
		public static void SetString(DeluxeStrings.Strings str, string value)
		{
			if (_strings == null)
				LoadStrings();
			if (_strings.ContainsKey(str.ToString()))
				_strings[str.ToString()] = value;
			else
				_strings.Add(str.ToString(), value);
		}


		/// <summary>
		/// Writes the current store to "&lt;Language&gt;.words.xml" in the program folder. It
		/// returns false on failure, and it never throws.
		/// </summary>
		public static bool SaveStrings()
		{
			try {
				// Only keys that were read or set since the last store reset are written.
				return serialize(_strings, getStringsFile(Language));
			} catch (Exception ex) {
				MessageBox.Show("Error while saving strings.");
				DisplayException(ex);
				return false;
			}
		}

		/// <summary>
		/// Setting _Language directly skips the property setter, so the store is not reset and
		/// texts read or set earlier are kept.
		/// </summary>
		public static void SaveStringSampleFile(string language)
		{
			_Language = language;

			// populate all the strings from english
			Norbevel.Deluxe.UI.DeluxeStrings.Strings stringscol = 0;
			int i = 0;
			// The enum value is only used to get the enum type; every member is read through
			// GetLocalizedString so each English default lands in the store before saving.
			foreach (Enum str in Norbevel.Deluxe.UI.EnumHelper.ToArray (stringscol)) {

				i++;
				string trans = Norbevel.Deluxe.UI.DeluxeStrings.GetLocalizedString(
					(Norbevel.Deluxe.UI.DeluxeStrings.Strings)str);
			}





			MessageBox.Show("Added " + i.ToString() + " strings, now saving", "Save String Sample");



			SaveStrings();
		}

		/// <summary>
		/// Changing the language replaces the store with an empty one, dropping all overrides;
		/// assigning the same value keeps the store.
		/// </summary>
		public static string Language
		{
			get
			{
				return _Language;
			}
			set
			{
				if (_Language != value) {
					_Language = value;
					LoadStrings();
				}
			}
		}

		/// <summary>
		/// Always creates an empty store and returns true. No language file is read here.
		/// </summary>
		private static bool LoadStrings()
		{
			_strings = new SerializableDictionary<string, string>();

			return true;
		}

		public static string GetStringsDirectory() 
		{   
			return DeluxeConfig.GetExeDirectory();
		}
		public static string GetStringsFilePattern() 
		{
			return "*.words.xml";
		}

		/// <summary>
		/// The language name is used as-is in the file name, e.g. "English" gives
		/// "English.words.xml".
		/// </summary>
		private static string getStringsFile(string language)
		{
			string dir = GetStringsDirectory();

			// The directory is created on demand so the StreamWriter does not fail on a missing
			// folder.
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			return System.IO.Path.Combine(dir, string.Format("{0}.words.xml", language));
		}

		public static List<string> GetLanguagesAvailable() 
		{
			List<string> lang = new List<string>();
			return lang;
		}
		public static string GetDefaultLanguage()
		{
			return _DefaultLanguage;
		}
		/// <summary>
		/// The serializer is shared between saving and loading and is also used as the lock, so one
		/// file operation runs at a time. Errors are shown in a message box and reported as false.
		/// </summary>
		private static bool serialize(SerializableDictionary<string, string> that, String file) {

			// The null check and creation happen before the lock, so two threads could each build
			// a serializer on first use.
			if (setSer == null)
				setSer = new XmlSerializer(typeof(SerializableDictionary<string, string>));
			lock (setSer) {
				try {
					// StreamWriter overwrites an existing file.
					using (System.IO.TextWriter textWriter = new StreamWriter(file)) {

						setSer.Serialize(textWriter, that);
						return true;
					}
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
					return false;
				}
			}

		}//end function serialize()

		/// <summary>
		/// On any error the user is shown the message and gets an empty dictionary, never null, so
		/// callers fall back to the English defaults.
		/// </summary>
		private static SerializableDictionary<string, string> deserialize(String file)
		{
			if (setSer == null)
				setSer = new XmlSerializer(typeof(SerializableDictionary<string, string>));
			lock (setSer) {
				try {
					using (System.IO.TextReader textReader = new StreamReader(file)) {

						SerializableDictionary<string, string> toReturn = (SerializableDictionary<string, string>) setSer.Deserialize(textReader);

						return toReturn;

					}
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
					return new SerializableDictionary<string, string>();
				}
			}

		}//end function deserialize()

		/// <summary>
		/// Shows the exception type and a trimmed stack trace in a warning box. Framework frames
		/// are dropped except the first line.
		/// </summary>
		public static void DisplayException(Exception ex) {
			StringBuilder sb = new StringBuilder();

			sb.AppendLine(ex.GetType().ToString());

			bool first = true;
			// Splitting on both CR and LF leaves empty entries between lines, which the blank
			// check skips. StackTrace is null on an exception that was never thrown, and Split
			// would then fail.
			foreach (string line in ex.StackTrace.Split(Environment.NewLine.ToCharArray())) {
				if (line.Trim().Length<=0)
					continue;
				if (!first && line.Contains("at System.")) // just remove it, it's just noise after the first line
					continue;
				first = false;
				sb.AppendLine(line.Trim());
			}

			MessageBox.Show(sb.ToString(),
				ex.GetType().ToString(),
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning,
				MessageBoxDefaultButton.Button1);

		}

		private const string _DefaultLanguage = "English";
		private static SerializableDictionary<string, string> _strings;
		/// <summary>
		/// Static fields are initialized in text order, so the const above must already be
		/// available here; consts always are.
		/// </summary>
		private static string _Language = GetDefaultLanguage();
		private static XmlSerializer setSer = null;

	}
}
