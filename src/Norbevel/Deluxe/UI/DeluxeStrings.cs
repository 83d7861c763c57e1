/*
 * Supplies interface text for each member of the Strings enum. The text is looked up by member
 * name in a static dictionary, and the member's EnumDescription text is used when no entry exists.
 * Missing entries are added as they are looked up, and SaveStringSampleFile relies on this to
 * collect every default before writing them to a per-language XML file. Changing Language replaces
 * the dictionary with an empty one through LoadStrings, so later lookups start again from the
 * defaults. File writing and exception display follow the same scheme as DeluxeConfig, with a
 * separate serializer instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Norbevel.Deluxe.UI
{
	/// <summary>
	/// Static store of the screen texts, keyed by enum member name. Each text starts as its enum
	/// description and can be overridden at run time; the store is rebuilt empty whenever the
	/// language changes.
	/// </summary>
	public class DeluxeStrings
	{
		#region getters/setters
		private const string _DefaultLanguage = "English";
		/// <summary>
		/// Initialised from a constant, so it already holds the default language before any member
		/// runs.
		/// Static fields are initialized in text order, so the const above must already be
		/// available here; consts always are.
		/// </summary>
		private static string _Language = GetDefaultLanguage();
		/// <summary>
		/// Changing the language replaces the store with an empty one, dropping all overrides;
		/// assigning the same value keeps the store.
		/// </summary>
		public static string Language
		{
			get { return _Language; }
			set
			{ 
				// Only a different value calls LoadStrings, which discards every string looked up
				// or set so far; assigning the current value keeps them.
				if(_Language != value)
				{
					_Language = value; 
					LoadStrings();
				}
			}
		}
		#endregion

		/// <summary>
		/// Each member name is the key in the language file, and its EnumDescription text is the
		/// fallback when that key is absent. Renaming a member orphans its translated entry.
		/// Members that share the same default text, such as the several Cancel labels, still have
		/// separate keys and can be translated separately. Entries containing {0} or {1} are
		/// composite format strings, so a translation must keep the same placeholder indexes: an
		/// index beyond the supplied arguments makes string.Format throw.
		/// </summary>
		/// <summary>
		/// Members are looked up by name, so renaming one changes its key in any saved language
		/// file. Placeholders such as {0} and {1:00} are format arguments, so a translation must
		/// keep the same placeholder numbers.
		/// </summary>
		public enum Strings
		{
			#region Default N/A State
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

			#region Update
			//
			//update functions
			//
			[EnumDescription("Checking for update")]
			Update_Checking,

			/// <summary>
			/// The escape sequences put a blank line between the two sentences when the message box
			/// shows them.
			/// </summary>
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
			#endregion // Update

			#region Rollback (Alt)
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
			#endregion

			#region Config Helper
			//
			// Config File error messages
			//
			[EnumDescription("Error while saving configuration.")]
			Config_ErrorSaving,

			[EnumDescription("Error while loading configuration.")]
			Config_ErrorLoading,
			#endregion // Config Helper

			#region Support Classes
			#region TreatmenControl
			//
			//treatment-panel functions
			//
			[EnumDescription("No socket connected or no treatments")]
			Treatment_NoSocket,

			/// <summary>
			/// Takes one argument, while Treatment_CyclesXofY below takes two: the current cycle
			/// first, then the total.
			/// </summary>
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
			#endregion

			#region SocketControl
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
			#endregion

			#region StepControl
			//
			//treatment-step functions
			//
			[EnumDescription("RED")]
			Step_Red,

			[EnumDescription("BLUE")]
			Step_Blue,

			/// <summary>
			/// The displayed text differs from the member name; code refers to Step_IR, and only
			/// that name is used as the key.
			/// </summary>
			[EnumDescription("NIR")]
			Step_IR,

			[EnumDescription("Pause")]
			Step_Pause,
			#endregion
			#endregion
			#endregion // N/A State

			#region Add Treatments Panel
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
			#endregion

			#region Custom Treatments Panel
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

			[EnumDescription("{0} %")]  //Save Value for button
			CustomTreatments_PowerButtonFormat,
			#endregion

			#region Admin Panel
			//
			//admin functions
			//
			/// <summary>
			/// A doubled ampersand displays as a single &amp; on Windows Forms labels and buttons
			/// that treat &amp; as a mnemonic prefix.
			/// </summary>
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

			/// <summary>
			/// Tabs line up the values of the diagnostic lines, so a translation whose label length
			/// differs may need a different number of tabs to stay aligned.
			/// </summary>
			[EnumDescription("First Use:\t\t\t\t{0}")]
			Admin_DiagFirstUse,

			[EnumDescription("Software Version:\t\t{0}")]
			Admin_DiagVersion,

			[EnumDescription("PIC Controller Application:\t{0}")]
			Admin_DiagPicApp,

			/// <summary>
			/// The second argument is padded to two digits, so arguments 1 and 5 show as 1.05 after
			/// the label.
			/// </summary>
			[EnumDescription("PIC Controller Version:\t\t{0}.{1:00}")]
			Admin_DiagPicVersion,

			[EnumDescription("PIC Controller Serial Num:\t{0}")]
			Admin_DiagPicSerial,

			/// <summary>
			/// Shows three fixed decimals, so a reading of 0.5 appears as 0.500 Amps.
			/// </summary>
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

			/// <summary>
			/// Takes two arguments: a name placed before Time, then the time value.
			/// </summary>
			[EnumDescription("{0} Time:\t\t{1}")]
			Admin_CountPanelTime,

			//language selection
			[EnumDescription("Language")]
			Admin_LanguageLabel,

			[EnumDescription("You must restart to apply changes.")]
			Admin_LanguageWarning,

			[EnumDescription("Language Change")]
			Admin_LanguageWarningTitle,
			#endregion

			#region Main Panel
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

			/// <summary>
			/// Minutes, then seconds padded to two digits: arguments 2 and 7 produce Resume 2:07.
			/// </summary>
			[EnumDescription("Resume {0}:{1:00}")]
			Main_PauseButtonPausedWithCountdown,

			[EnumDescription("Config")]
			Main_ConfigButton,

			[EnumDescription("Login")]
			Main_LoginButton,

			[EnumDescription("Logoff")]
			Main_LogoutButton,

			/// <summary>
			/// A DateTime custom format pattern rather than display text: MM is the month, dd the
			/// day, yyyy the year, hh the 12-hour clock and tt the AM/PM designator. A translation
			/// may reorder it but must keep valid format specifiers.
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

			/// <summary>
			/// Takes two arguments: a name shown before Treatments, then the count.
			/// </summary>
			[EnumDescription("{0} Treatments Remaining: {1}")]
			Main_TreatmentCount,
			#endregion // Main Panel

			#region Numberic KeyPad
			//
			//popup keypad
			//
			[EnumDescription("OK")]
			Keypad_OK,

			[EnumDescription("Cancel")]
			Keypad_Cancel,
			#endregion
		}


		/// <summary>
		/// Null until the first lookup or SetString; LoadStrings replaces it with a new empty
		/// dictionary.
		/// </summary>
		private static SerializableDictionary<string, string> _strings;
		private static XmlSerializer serializer = null;

		/// <summary>
		/// Adds the default for a missing key before returning it, so every string requested ends
		/// up in the dictionary and in the next saved file. For example, Strings.Main_StartButton
		/// with no entry is stored and returned as "Start".
		/// Looks up a text, adding the English description on first use so that later reads, and
		/// any save, include it.
		/// </summary>
		public static string GetLocalizedString(Strings str)
		{
			// The store is created lazily, so a first call before the language is set still works.
			if (_strings == null)
				LoadStrings();

			//Get default if non-existant
			if (!_strings.ContainsKey(str.ToString()))
				_strings.Add(str.ToString(), str.GetDescription());

			return _strings[str.ToString()];
		}

		/// <summary>
		/// Affects only the in-memory table for the current language; SaveStrings writes it, and a
		/// later change of Language discards it.
		/// DotNet encodes enum values, not sure why.  This overridden set
		/// allows us to replace the encoded string
		/// </summary>
		/// <param name="str">Key to replace</param>
		/// <param name="value">New string</param>
		public static void SetString(Strings str, string value)
		{
			if (_strings == null)
				LoadStrings();

			if (_strings.ContainsKey(str.ToString()))
				_strings[str.ToString()] = value;
			else
				_strings.Add(str.ToString(), value);
		}

		/// <summary>
		/// Writes to the file for the current Language, so the language must be set before saving.
		/// serialize reports its own write errors, which leaves this catch for failures around it,
		/// such as creating the directory.
		/// Writes the current store to "&lt;Language&gt;.words.xml" in the program folder. It
		/// returns false on failure, and it never throws.
		/// </summary>
		public static bool SaveStrings()
		{
			try
			{
				// Only keys that were read or set since the last store reset are written.
				return serialize(_strings, getStringsFile(Language));
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while saving strings.");
				DisplayException(ex);
				return false;
			}
		}

		/// <summary>
		/// Assigns the backing field directly, so LoadStrings does not run and the strings already
		/// in the dictionary are kept.
		/// Setting _Language directly skips the property setter, so the store is not reset and
		/// texts read or set earlier are kept.
		/// </summary>
		public static void SaveStringSampleFile(string language)
		{
			_Language = language;

			//Save all strings in enum to default language file
			// populate all the strings from english
			Strings str = Strings.Step_Red;
			int count = 0;
			// Step_Red only supplies the enum type. ToArray returns every Strings member, and each
			// GetLocalizedString call adds the default for any member not yet in the dictionary.
			// count ends as the number of members, not the number of new entries.
			foreach (var item in str.ToArray())
			{
				count++;
				GetLocalizedString((Strings)item);
			}
			MessageBox.Show("Added " + count.ToString() + " strings, now saving", "Save String Sample");

			// The file name comes from the language passed in; for example, French gives
			// French.words.xml in the strings directory.
			SaveStrings();
		}

		/// <summary>
		/// Gives the current language an empty table, so every later lookup returns the built-in
		/// default until SetString changes it; it returns true in every case.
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

		/// <summary>
		/// Matches the names that getStringsFile builds, such as English.words.xml.
		/// </summary>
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
			var dir = GetStringsDirectory();
			// The directory is created on demand so the StreamWriter does not fail on a missing
			// folder.
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			// The language text becomes part of the file name, so it must contain only characters
			// that a file name allows.
			return Path.Combine(dir, string.Format("{0}.words.xml", language));
		}

		public static List<string> GetLanguagesAvailable()
		{
			var strings = new List<string>();

			return strings;
		}

		public static string GetDefaultLanguage()
		{
			return _DefaultLanguage;
		}

		/// <summary>
		/// Works like DeluxeConfig's serialize but uses this class's own serializer and lock
		/// object, so saving strings and saving configuration do not wait on each other.
		/// The serializer is shared between saving and loading and is also used as the lock, so one
		/// file operation runs at a time. Errors are shown in a message box and reported as false.
		/// </summary>
		private static bool serialize(SerializableDictionary<string, string> dictionary, string file)
		{
			// The null check and creation happen before the lock, so two threads could each build
			// a serializer on first use.
			if (serializer == null)
				serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

			lock (serializer)
			{
				try
				{
					// StreamWriter overwrites an existing file.
					using (TextWriter tw = new StreamWriter(file))
					{
						serializer.Serialize(tw, dictionary);
						return true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// On any read or parse error it shows the message and returns an empty dictionary, so
		/// callers get defaults rather than an exception.
		/// On any error the user is shown the message and gets an empty dictionary, never null, so
		/// callers fall back to the English defaults.
		/// </summary>
		private static SerializableDictionary<string, string> deserialize(string file)
		{
			if (serializer == null)
				serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

			lock (serializer)
			{
				try
				{
					using (TextReader tr = new StreamReader(file))
					{
						return (SerializableDictionary<string, string>)serializer.Deserialize(tr);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					return new SerializableDictionary<string, string>();
				}
			}
		}

		/// <summary>
		/// Produces the same output as DeluxeConfig.DisplayException: the exception type, then the
		/// first non-blank stack line and every later line that is not a System frame.
		/// Shows the exception type and a trimmed stack trace in a warning box. Framework frames
		/// are dropped except the first line.
		/// </summary>
		public static void DisplayException(Exception ex)
		{
			//Remove stack trace lines from System, keeping the first line
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(ex.GetType().ToString());
			bool first = true;
			// Splitting on both CR and LF leaves empty entries between lines, which the blank
			// check skips. StackTrace is null on an exception that was never thrown, and Split
			// would then fail.
			foreach (var line in ex.StackTrace.Split(Environment.NewLine.ToCharArray()))
			{
				if (line.Trim().Length > 0 && (first || !line.Contains("at System.")))
				{
					first = false;
					sb.AppendLine( line.Trim() );
				}
			}

			MessageBox.Show(sb.ToString(), ex.GetType().ToString(),
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
