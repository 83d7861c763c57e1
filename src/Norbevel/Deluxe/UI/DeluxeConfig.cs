/*
 * Keeps device settings in a static string dictionary keyed by the names of the Settings members,
 * with each member's EnumDescription text as its default value. The first read or write of any
 * setting, or the first save, loads the dictionary from an XML file in the config directory.
 * Changes stay in memory until SaveConfiguration writes the whole dictionary back. Load and save
 * failures are reported in message boxes whose text comes from DeluxeStrings.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Norbevel.Deluxe.UI
{
	public class DeluxeConfig
	{
		/// <summary>
		/// Member names are the keys stored in the file, so renaming a member leaves its saved
		/// value unread and the built-in default comes back; adding a member needs only an
		/// EnumDescription default.
		/// Each member's EnumDescription is its default value. The member name is the key in the
		/// file, so renaming a member orphans its stored value.
		/// </summary>
		public enum Settings
		{
			[EnumDescription("COM2")]
			PORT,
			[EnumDescription("1234")]
			UserPIN,
			[EnumDescription("1111")]
			AdminPIN,
			[EnumDescription("NORMAL")]
			Volume,
            [EnumDescription("English")]
            Language,
		}

		/// <summary>
		/// Null until the first get, set or save triggers LoadConfiguration; each branch of
		/// LoadConfiguration assigns a dictionary to it.
		/// </summary>
		private static SerializableDictionary<string, string> _config;
		/// <summary>
		/// Created on first use by serialize or deserialize, and also used by both as their lock
		/// object.
		/// </summary>
		private static XmlSerializer serializer = null;

		#region Constructor

		public DeluxeConfig()
		{
		}
		#endregion

		#region Config Public Methods

		/// <summary>
		/// A missing key is first filled with the member's EnumDescription text, so the default
		/// also lands in the dictionary and is written by the next SaveConfiguration. For example,
		/// Settings.Volume with no saved entry is looked up under the key "Volume" and returns
		/// "NORMAL".
		/// The file is loaded on first use. A missing key gets its default in memory only, and is
		/// not written until SaveConfiguration is called.
		/// </summary>
		public static string GetConfigValue(Settings setting)
		{
			if (_config == null)
				LoadConfiguration();

			//Get default if non-existant
			if (!_config.ContainsKey(setting.ToString()))
				_config.Add(setting.ToString(), setting.GetDescription());

			return _config[setting.ToString()];
		}

		/// <summary>
		/// Changes only the in-memory dictionary; nothing reaches the file until SaveConfiguration
		/// runs.
		/// Changes stay in memory until SaveConfiguration is called.
		/// </summary>
		public static void SetConfigValue(Settings setting, string value)
		{
			if (_config == null)
				LoadConfiguration();

			if (_config.ContainsKey(setting.ToString()))
				_config[setting.ToString()] = value;
			else
				_config.Add(setting.ToString(), value);
		}

		/// <summary>
		/// serialize catches its own write errors and returns false, so this catch only sees
		/// failures around it, such as creating the config directory in getConfigFile.
		/// </summary>
		public static bool SaveConfiguration()
		{
			// Loaded first when nothing has been read yet, so the saved file keeps its settings.
			if (_config == null)
				LoadConfiguration();

			try
			{
				return serialize(_config, getConfigFile());
			}
			catch (Exception ex)
			{
				MessageBox.Show(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Config_ErrorSaving));
                DisplayException(ex);
				return false;
			}
		}

		#endregion

		#region Config Private Methods
		/// <summary>
		/// This always leaves _config non-null. A missing file gives an empty dictionary, so every
		/// setting falls back to its default.
		/// </summary>
		private static bool LoadConfiguration()
		{
			string file = getConfigFile();
			try
			{
				// A missing file is not an error: an empty dictionary makes every lookup fall back
				// to its default.
				if (File.Exists(file))
				{
					// A file that cannot be read or parsed is handled inside deserialize, which
					// shows the message and returns an empty dictionary, so this branch still
					// returns true.
					_config = deserialize(file);
					return true;
				}
				else
				{
					_config = new SerializableDictionary<string, string>();
					return true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Config_ErrorLoading));
                DisplayException(ex);
				// Leaves an empty dictionary after a failure, so later lookups return defaults
				// instead of finding _config null.
				_config = new SerializableDictionary<string, string>();
				return false;
			}
		}

		/// <summary>
		/// Every data directory resolves to this one fixed path: treatments and sounds share it,
		/// and the config file sits in its Config subfolder.
		/// </summary>
		public static string GetExeDirectory()
		{
			return "/home/pi/Norbevel";
		}

		public static string GetTreatmentsDirectory()
		{
			return GetExeDirectory();
		}

		public static string GetSoundsDirectory()
		{
			return GetExeDirectory();
		}

		public static string GetConfigDirectory()
		{
			return Path.Combine(GetExeDirectory(), "Config");
		}
		/// <summary>
		/// Creates the config directory when it is missing, so the returned path can be opened for
		/// writing directly.
		/// The directory is created on demand so that writing the file never fails because the
		/// folder is missing.
		/// </summary>
		private static string getConfigFile()
		{
			var dir = GetConfigDirectory();
			if(!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			return Path.Combine(dir, "UIConfig.cfg");
		}

		private static bool serialize(SerializableDictionary<string, string> dictionary, string file)
		{
			// One serializer is reused across calls, and it also serves as the lock object for
			// reads and writes of the file.
			if(serializer == null)
				serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

			lock (serializer)
			{
				try
				{
					// StreamWriter opened on a path replaces any existing file, so each save
					// rewrites the whole dictionary.
					// StreamWriter replaces any existing file content.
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

		private static SerializableDictionary<string, string> deserialize(string file)
		{
			if (serializer == null)
				serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

			lock (serializer)
			{
				try
				{
					// DTD processing is prohibited and there is no resolver, so the file cannot
					// pull in external entities.
					using (TextReader tr = new StreamReader(file))
					using (XmlReader xmlReader = XmlReader.Create(tr,
						new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
					{
						return (SerializableDictionary<string, string>)serializer.Deserialize(xmlReader);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					// An unreadable file yields an empty dictionary. All settings then revert to
					// their defaults, and the next save overwrites the file.
					return new SerializableDictionary<string, string>();
				}
			}
		}
        /// <summary>
        /// Shows the exception type, followed by its stack trace with framework frames removed.
        /// This shows the exception type followed by the stack. The first non-empty line is always
        /// kept, and later lines are kept only if they do not contain "at System.".
        /// </summary>
        public static void DisplayException(Exception ex)
        {
            //Remove stack trace lines from System, keeping the first line
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(ex.GetType().ToString());
            bool first = true;
            // Splitting on both newline characters leaves empty entries between CR and LF, and the
            // length check drops them. The first non-blank line is kept even when it is a System
            // frame, so the top of the trace always appears.
            foreach (var line in ex.StackTrace.Split(Environment.NewLine.ToCharArray()))
            {
                if (line.Trim().Length > 0 && (first || !line.Contains("at System.")))
                {
                    first = false;
                    sb.AppendLine(line.Trim());
                }
            }

            MessageBox.Show(sb.ToString(), ex.GetType().ToString(),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
        #endregion
	}
}
