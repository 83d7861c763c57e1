using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Norbevel.Deluxe.UI
{
    public class DeluxeConfig
    {
        /// <summary>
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

        static XmlSerializer setSer = null;

        private static SerializableDictionary<string, string> _config;

        #region Constructor

        public DeluxeConfig()
        {
        }
        #endregion

        #region Config Public Methods

        /// <summary>
        /// The file is loaded on first use. A missing key gets its default in memory only, and is
        /// not written until SaveConfiguration is called.
        /// </summary>
        public static string GetConfigValue(Settings setting)
        {
            if (_config == null)
                LoadConfiguration();
            if (!_config.ContainsKey(setting.ToString()))
                _config.Add(setting.ToString(), EnumHelper.GetDescription(setting));
            return _config[setting.ToString()];
        }

        /// <summary>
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

        public static bool SaveConfiguration()
        {
            try
            {
                return serialize(_config, getConfigFile());
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Config_ErrorSaving));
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
            string ConfigFile = getConfigFile();
            try
            {
                if (File.Exists(ConfigFile))
                {
                    _config = deserialize(ConfigFile);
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
                MessageBox.Show(
                    DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Config_ErrorLoading));
                DisplayException(ex);
                _config = new SerializableDictionary<string, string>();
                return false;
            }
        }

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
        /// The directory is created on demand so that writing the file never fails because the
        /// folder is missing.
        /// </summary>
        private static string getConfigFile()
        {
            string configDirectory = GetConfigDirectory();
            if (!Directory.Exists(configDirectory))
                Directory.CreateDirectory(configDirectory);
            return Path.Combine(configDirectory, "UIConfig.cfg");
        }

        private static bool serialize(SerializableDictionary<string, string> that, string file)
        {
            // One serializer is reused across calls, and it also serves as the lock object for
            // reads and writes of the file.
            if (setSer == null)
                setSer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

            lock (setSer)
            {
                try
                {
                    // StreamWriter replaces any existing file content.
                    using (TextWriter writer = new StreamWriter(file))
                    {
                        setSer.Serialize(writer, that);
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
            if (setSer == null)
                setSer = new XmlSerializer(typeof(SerializableDictionary<string, string>));

            lock (setSer)
            {
                try
                {
                    // DTD processing is prohibited and there is no resolver, so the file cannot
                    // pull in external entities.
                    using (TextReader reader = new StreamReader(file))
                    using (XmlReader xmlReader = XmlReader.Create(reader,
                        new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        return (SerializableDictionary<string, string>)setSer.Deserialize(xmlReader);
                    }
                }
                catch (Exception ex)
                {
                    // An unreadable file yields an empty dictionary. All settings then revert to
                    // their defaults, and the next save overwrites the file.
                    MessageBox.Show(ex.Message);
                    return new SerializableDictionary<string, string>();
                }
            }
        }

        /// <summary>
        /// This shows the exception type followed by the stack. The first non-empty line is always
        /// kept, and later lines are kept only if they do not contain "at System.".
        /// </summary>
        public static void DisplayException(Exception ex)
        {
            StringBuilder exString = new StringBuilder();
            exString.AppendLine(ex.GetType().ToString());
            bool firstLineSkipped = true;
            // Splitting on both '\r' and '\n' leaves empty entries between them, and the Trim
            // check drops those.
            foreach (string exLine in ex.StackTrace.Split(
                Environment.NewLine.ToCharArray()))
            {
                if (exLine.Trim().Length > 0)
                    if (firstLineSkipped || !exLine.Contains("at System."))
                    {
                        firstLineSkipped = false;
                        exString.AppendLine(exLine.Trim());
                    }
            }
            MessageBox.Show(exString.ToString(), ex.GetType().ToString(),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
        #endregion
    }
}
