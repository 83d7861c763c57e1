/*
 * The main window. At start it opens the controller, builds one Panel for each socket that reports
 * a panel attached and turns that panel's programs into Treatments. The three sockets, the
 * TreatmentInfo panel and the buttons drive the selected socket: previous and next step through its
 * treatments, start runs the shown one (a customizable one goes through AddLWForm first), pause
 * toggles, and stop asks first. A one-second timer polls each panel and refreshes the display.
 * The treatment counters are the machine's purchase check: a start needs a treatment left in the
 * counter of the current mode, and uses one unless that counter is unlimited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanraTec;
using Norbevel.Deluxe.HW;
using Norbevel.Shell;

namespace Norbevel.Deluxe.UI
{
    /// <summary>
    /// Keeps per-socket state in parallel arrays indexed by socket number: the Panel, its
    /// Treatments, the selected treatment index, the user pause flag and the SocketControl. A null
    /// Panel marks a socket that is empty or could not be read. Every button handler acts on
    /// _selectedSocket and ends in UpdateDisplay, which the timer also calls after polling. Counts
    /// and times live in IncrementCounter objects backed by files in the config directory, so they
    /// outlast a restart. InitializeComponent must run before anything touches _sockets, because
    /// that is where the socket controls are created.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// One step of a treatment as the screens show and edit it. Duration is in seconds.
        /// </summary>
        public struct TreatmentStep
        {
            /// <summary>
            /// Filled from ProgramStep.calculateStepTime in ToTreatment and turned back into a
            /// TimeSpan in ToProgram, so it must stay in whole seconds.
            /// </summary>
            public int Duration;
            public int CustomName;
            public byte PowerPercent;
            public ushort FrequencyHz;
            /// <summary>
            /// Copied from the LED_BLUE bit at load time; Flags is still the value that ToProgram
            /// sends to the panel.
            /// </summary>
            public bool Blue;
            public byte Flags;

            /// <summary>
            /// A step with no flags is a pause step; any other step is named by its LED colour.
            /// </summary>
            public string getLEDText()
            {
                if (Flags == 0)
                    return DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Step_Pause);
                // Builds a throwaway ProgramStep that carries only these Flags, to reuse its LED
                // naming; every other argument is zero.
                return new ProgramStep(0, 0, 0, Flags, TimeSpan.Zero, 0, 0).getLEDText();
            }
        }

        /// <summary>
        /// One program of a panel, with the index the controller knows it by.
        /// </summary>
        public struct Treatment
        {
            public string Name;
            public List<TreatmentStep> Steps;
            public int Cycles;
            /// <summary>
            /// The controller's own index read from ProgramInfo, not the position in the socket's
            /// list; StartButton_Click fetches the program by it.
            /// </summary>
            public byte ProgramIndex;

            public int calculateProgramTime()
            {
                int seconds = 0;
                foreach (TreatmentStep step in Steps)
                    seconds += step.Duration;
                // The step total repeats once per cycle: steps of 60 and 30 seconds with 2 cycles
                // give (60 + 30) * 2 = 180 seconds. Steps must not be null.
                return seconds * Cycles;
            }

            public bool IsCustomizeable()
            {
                // One flagged step is enough to send the whole treatment through AddLWForm before
                // it starts.
                return Steps.Exists(step => (step.Flags & (byte)ProgramStepFlags.CUSTOMIZABLE) != 0);
            }
        }

        /// <summary>
        /// The date of the first start, kept in the config directory.
        /// </summary>
        internal static DateTime? _birthMark;

        /// <summary>
        /// A refill file is looked for in the top folder of each stick mounted here.
        /// </summary>
        private const string USBDirectory = "/media/pi";
        /// <summary>
        /// Only the file name is fixed; CheckForUSBTreatments joins it to each stick folder found
        /// under USBDirectory.
        /// </summary>
        private const string USBRefillFile = "refill.txt";

        private PicController _pic;
        /// <summary>
        /// A null entry means the socket has no panel, and the handlers check for this before using
        /// a socket.
        /// </summary>
        private Norbevel.Deluxe.HW.Panel[] _panels = new Norbevel.Deluxe.HW.Panel[PicConstants.NUM_SOCKETS];
        private List<Treatment>[] _treatments = new List<Treatment>[PicConstants.NUM_SOCKETS];
        /// <summary>
        /// Index into _treatments for each socket; it starts at 0 and changes only through
        /// StepTreatment, which keeps it in range.
        /// </summary>
        private int[] _selectedTreatment = new int[PicConstants.NUM_SOCKETS];
        /// <summary>
        /// Set only by the pause button, so it tracks a user pause and not a pause step; a pause
        /// step shows up through Panel._stepcurrentlypaused.
        /// </summary>
        private bool[] _paused = new bool[PicConstants.NUM_SOCKETS];
        private SocketControl[] _sockets = new SocketControl[PicConstants.NUM_SOCKETS];
        private int _selectedSocket = 0;
        /// <summary>
        /// False selects the Norbevel counters and true the DermaKinetics counters, for the label,
        /// the start check and the used count.
        /// </summary>
        private bool _modeDK = false;
        /// <summary>
        /// Counts timer ticks, one per second, so every 60th tick marks a minute for the time
        /// counters.
        /// </summary>
        private int _ticks = 0;

        /// <summary>
        /// These initializers run before the constructor body. A count of int.MaxValue is treated
        /// everywhere as unlimited.
        /// </summary>
        private IncrementCounter _NorbevelTreatments = CreateCounter("NorbevelTreatments");
        private IncrementCounter _DermaKineticsTreatments = CreateCounter("DermaKineticsTreatments");
        private IncrementCounter _NorbevelUsedCount = CreateCounter("NorbevelUsedCount");
        private IncrementCounter _DermaKineticsUsedCount = CreateCounter("DermaKineticsUsedCount");
        private IncrementCounter _RunTime = CreateCounter("RunTime");
        private IncrementCounter _OperationTime = CreateCounter("OperationTime");
        /// <summary>
        /// Keyed by panel name, so two sockets holding panels with the same name share one time
        /// counter. It is filled in the constructor before the timer reads it.
        /// </summary>
        private Dictionary<string, IncrementCounter> _panelCounters = new Dictionary<string, IncrementCounter>();

        private TreatmentInfo treatmentInfo;
        private CustomButton StartButton;
        private CustomButton PauseButton;
        private CustomButton StopButton;
        private CustomButton PreviousButton;
        private CustomButton NextButton;
        private CustomButton ModeButton;
        private CustomButton ConfigButton;
        private Label TreatmentCountLabel;
        private Label ClockLabel;
        private Timer _tickTock;

        public MainForm()
        {
            // Must come first, because it creates the socket controls and labels that the rest of
            // the constructor and SelectSocket write to.
            InitializeComponent();
            LoadBirthMark();
            // A fresh machine gets its settings file with every default in it.
            if (!File.Exists(Path.Combine(DeluxeConfig.GetConfigDirectory(), "UIConfig.cfg")))
            {
                foreach (Enum setting in DeluxeConfig.Settings.PORT.ToArray())
                    DeluxeConfig.GetConfigValue((DeluxeConfig.Settings)setting);
                DeluxeConfig.SaveConfiguration();
            }

            try
            {
                // Opening the controller already reads every socket's status and the arm currents,
                // so a missing port or a silent board fails here and lands in the catch below.
                _pic = new PicController();
                for (byte i = 0; i < PicConstants.NUM_SOCKETS; i++)
                {
                    // Sockets that do not report a panel keep a null Panel and a null treatment
                    // list.
                    if (_pic.getSocketStatus(i).SocketState != PicConstants.SOCKETSTATE_PANEL_ATTACHED)
                        continue;
                    Norbevel.Deluxe.HW.Panel panel = new Norbevel.Deluxe.HW.Panel(_pic, i);
                    panel.PauseStepReached += new Norbevel.Deluxe.HW.Panel.IntIntHandler(panel_PauseStepReached);
                    panel.TreatmentComplete += new Norbevel.Deluxe.HW.Panel.IntHandler(panel_TreatmentComplete);
                    _panels[i] = panel;
                    _treatments[i] = new List<Treatment>();
                    for (int p = 0; p < panel.Info.NumPrograms; p++)
                        _treatments[i].Add(ToTreatment(panel.getProgram(p)));
                    // When a second socket has a panel with the same name, the existing counter is
                    // kept.
                    if (!_panelCounters.ContainsKey(panel.Info.PanelName))
                        _panelCounters.Add(panel.Info.PanelName, CreateCounter("Panel_" + panel.Info.PanelName));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Without the controller the form still opens; AdminForm then receives a null Pic.
                _pic = null;
                CustomDialog.ShowDialog(null, "Error", DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_NoPic), ex.Message);
            }

            // Runs whether or not the controller opened, so each socket control matches what
            // _panels holds.
            for (int i = 0; i < PicConstants.NUM_SOCKETS; i++)
            {
                _sockets[i].IsConnected = _panels[i] != null;
                _sockets[i].Enabled = _panels[i] != null;
                _sockets[i].PanelName = _panels[i] == null ? null : _panels[i].Info.PanelName;
                _sockets[i].Treatment = CurrentTreatment(i);
            }
            SelectSocket(0);
        }

        #region Treatments

        private static Treatment ToTreatment(TreatmentProgram program)
        {
            Treatment treatment = new Treatment();
            treatment.Name = program.Info.ProgramName;
            treatment.Cycles = program.Info.NumCycles;
            treatment.ProgramIndex = program.Info.ProgramIndex;
            treatment.Steps = new List<TreatmentStep>();
            foreach (ProgramStep programStep in program.Steps)
            {
                TreatmentStep step = new TreatmentStep();
                // Duration comes from the panel step's own time calculation, in seconds.
                step.Duration = programStep.calculateStepTime();
                step.PowerPercent = programStep.PowerPercent;
                step.FrequencyHz = programStep.FrequencyHz;
                step.Flags = programStep.Flags;
                step.Blue = (programStep.Flags & (byte)ProgramStepFlags.LED_BLUE) != 0;
                treatment.Steps.Add(step);
            }
            return treatment;
        }

        /// <summary>
        /// Builds the program a customized treatment runs, from its edited steps and cycles.
        /// </summary>
        private static TreatmentProgram ToProgram(Norbevel.Deluxe.HW.Panel panel, Treatment treatment)
        {
            ProgramStep[] steps = new ProgramStep[treatment.Steps.Count];
            for (int i = 0; i < steps.Length; i++)
            {
                TreatmentStep step = treatment.Steps[i];
                // Step indices are the list positions counted from 0, and Duration goes back as
                // whole seconds.
                steps[i] = panel.createCustomProgramStep((byte)i, step.Flags, TimeSpan.FromSeconds(step.Duration),
                    step.PowerPercent, step.FrequencyHz);
            }
            // Cycles is passed as a byte, so it has to stay within 0 to 255.
            return new TreatmentProgram(panel, treatment.Name, treatment.ProgramIndex, (byte)treatment.Cycles, steps);
        }

        private MainForm.Treatment? CurrentTreatment(int socket)
        {
            // Null when the socket has no panel or its panel has no programs; callers take that as
            // nothing to show or start.
            if (_treatments[socket] == null || _treatments[socket].Count == 0)
                return null;
            return _treatments[socket][_selectedTreatment[socket]];
        }

        #endregion

        #region Counters

        private static IncrementCounter CreateCounter(string name)
        {
            // Creates the config directory first because counters are built in field initializers,
            // before any other code may have made it.
            Directory.CreateDirectory(DeluxeConfig.GetConfigDirectory());
            IncrementCounter counter = new IncrementCounter();
            counter.FilePath = Path.Combine(DeluxeConfig.GetConfigDirectory(), name);
            return counter;
        }

        private static void LoadBirthMark()
        {
            // The date is written once in round-trip "o" format and read back with RoundtripKind
            // so its DateTimeKind survives.
            string file = Path.Combine(DeluxeConfig.GetConfigDirectory(), "FirstUse");
            if (!File.Exists(file))
                File.WriteAllText(file, DateTime.Now.ToString("o"));
            _birthMark = DateTime.Parse(File.ReadAllText(file), null, System.Globalization.DateTimeStyles.RoundtripKind);
        }

        private IncrementCounter ModeCounter()
        {
            return _modeDK ? _DermaKineticsTreatments : _NorbevelTreatments;
        }

        private string ModeName()
        {
            return DeluxeStrings.GetLocalizedString(_modeDK ? DeluxeStrings.Strings.Main_ModeButtonDK : DeluxeStrings.Strings.Main_ModeButtonLW);
        }

        private void UpdateTreatmentCount()
        {
            int count = ModeCounter().Count;
            // int.MaxValue is the unlimited marker and is shown as the localized unlimited text
            // instead of a number.
            TreatmentCountLabel.Text = string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_TreatmentCount), ModeName(),
                count == int.MaxValue ? DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Admin_UnlimitedTreatments) : count.ToString());
        }

        /// <summary>
        /// Reads a refill file from the USB stick and adds its treatments, once per unlock code.
        /// The file holds the hardware code and the unlock code, separated by white space.
        /// </summary>
        public void CheckForUSBTreatments()
        {
            string title = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_USBTreatmentAvailableTitle);
            string file = null;
            // When several sticks hold a refill file, the last folder in the listing wins.
            if (Directory.Exists(USBDirectory))
                foreach (string stick in Directory.GetDirectories(USBDirectory))
                    if (File.Exists(Path.Combine(stick, USBRefillFile)))
                        file = Path.Combine(stick, USBRefillFile);
            if (file == null)
            {
                CustomDialog.ShowDialog(this, title, DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_NoUSBTreat), String.Empty);
                return;
            }

            // A null separator array splits on any white space, so spaces or line breaks between
            // the two codes both work.
            string[] codes = File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int hardwareCode, unlockCode;
            string panelTag;
            short treatments;
            // Both codes must parse as integers and CryptoLib.ParseUnlockCode must accept the
            // pair; it supplies the panel tag and the signed treatment amount.
            if (codes.Length != 2 || !int.TryParse(codes[0], out hardwareCode) || !int.TryParse(codes[1], out unlockCode)
                || !CryptoLib.ParseUnlockCode(hardwareCode, unlockCode, out panelTag, out treatments))
            {
                CustomDialog.ShowDialog(this, title, DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_USBTreatInvalid), String.Empty);
                return;
            }

            string usedFile = Path.Combine(DeluxeConfig.GetConfigDirectory(), "UsedRefills");
            string used = File.Exists(usedFile) ? File.ReadAllText(usedFile) : "";
            // The used list holds one unlock code per line, and an exact line match means this
            // code was redeemed before.
            if (Array.IndexOf(used.Split('\n'), unlockCode.ToString()) >= 0)
            {
                CustomDialog.ShowDialog(this, title, DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_USBTreatAlreadyUsed), String.Empty);
                return;
            }

            // Any tag other than DK credits the Norbevel counter.
            IncrementCounter counter = panelTag == "DK" ? _DermaKineticsTreatments : _NorbevelTreatments;
            string panelName = DeluxeStrings.GetLocalizedString(panelTag == "DK" ? DeluxeStrings.Strings.Main_ModeButtonDK : DeluxeStrings.Strings.Main_ModeButtonLW);
            // An unlimited counter is left as it is, and the code is not recorded as used.
            if (counter.Count == int.MaxValue)
            {
                CustomDialog.ShowDialog(this, title, string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_USBTreatAlreadyUnlimited), panelName), String.Empty);
                return;
            }
            if (CustomDialog.ShowDialog(this, title, string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_Msg_USBTreatmentAvailable), panelName), String.Empty) != DialogResult.OK)
                return;

            // short.MaxValue sets unlimited, short.MinValue clears to zero, and anything else is
            // added: a count of 5 with 10 gives 15, with -3 gives 2.
            if (treatments == short.MaxValue)
                counter.SetCount(int.MaxValue);
            else if (treatments == short.MinValue)
                counter.SetCount(0);
            else
                counter.SetCount(counter.Count + treatments);
            // Recorded only after the user confirmed and the counter changed, so a cancelled
            // dialog leaves the code usable.
            File.AppendAllText(usedFile, unlockCode + "\n");
            UpdateTreatmentCount();
        }

        #endregion

        #region Event Handlers

        private void SelectSocket(int socket)
        {
            _selectedSocket = socket;
            for (int i = 0; i < PicConstants.NUM_SOCKETS; i++)
                _sockets[i].Selected = (i == socket);
            treatmentInfo.Treatment = CurrentTreatment(socket);
            UpdateDisplay();
            treatmentInfo.Reset();
        }

        private void Socket_Click(object sender, EventArgs e)
        {
            // Array.IndexOf finds the SocketControl that raised the click; every socket control is
            // wired to this one handler in InitializeComponent.
            SelectSocket(Array.IndexOf(_sockets, sender));
        }

        private void StepTreatment(int direction)
        {
            int s = _selectedSocket;
            // Selection is frozen while the socket runs a treatment, and a socket with no programs
            // has nothing to step through.
            if (_treatments[s] == null || _treatments[s].Count == 0 || _panels[s].IsTreatmentRunning())
                return;
            // Adding Count before the modulo keeps the result non-negative when stepping back:
            // with 4 treatments, index 0 and direction -1 give (0 - 1 + 4) % 4 = 3.
            _selectedTreatment[s] = (_selectedTreatment[s] + direction + _treatments[s].Count) % _treatments[s].Count;
            _sockets[s].Treatment = CurrentTreatment(s);
            // Reselecting pushes the new treatment into the info panel and refreshes the buttons.
            SelectSocket(s);
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            StepTreatment(-1);
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            StepTreatment(1);
        }

        private void ModeButton_Click(object sender, EventArgs e)
        {
            // The mode only picks which counter is checked and charged; the treatments on show
            // stay the same.
            _modeDK = !_modeDK;
            ModeButton.Text = ModeName();
            UpdateTreatmentCount();
            SelectSocket(_selectedSocket);
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            int s = _selectedSocket;
            Norbevel.Deluxe.HW.Panel panel = _panels[s];
            if (panel == null || panel.IsTreatmentRunning() || !CurrentTreatment(s).HasValue)
                return;

            IncrementCounter counter = ModeCounter();
            // An unlimited counter holds int.MaxValue and passes this check.
            if (counter.Count <= 0)
            {
                CustomDialog.ShowDialog(this, "Error", string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_OutOfTreatments), ModeName()), String.Empty);
                return;
            }

            try
            {
                Treatment treatment = CurrentTreatment(s).Value;
                // The panel's stored program is run unless the treatment is customizable.
                TreatmentProgram program = panel.getProgram(treatment.ProgramIndex);
                if (treatment.IsCustomizeable())
                {
                    using (AddLWForm customForm = new AddLWForm())
                    {
                        // Treatment is a struct, so the form gets a copy; the edited result is
                        // used for this run only and is not written back to _treatments.
                        customForm.Program = treatment;
                        if (customForm.ShowDialog(this) != DialogResult.OK)
                            return;
                        treatment = customForm.Program;
                    }
                    // A customized run is rebuilt from the edited steps through
                    // createCustomProgramStep.
                    program = ToProgram(panel, treatment);
                }

                // A step with Flags 0 is a pause step; the panel is given 1 if the treatment holds
                // one and 0 otherwise.
                panel._treatmenthaspausestep = treatment.Steps.Exists(step => step.Flags == 0) ? 1 : 0;
                panel.StartTreatment(program);
                _paused[s] = false;
                // The counter is charged only after StartTreatment returns, so a start that throws
                // costs nothing. An unlimited counter is never decremented, but the used count
                // still rises.
                if (counter.Count != int.MaxValue)
                    counter.DecrementCount();
                (_modeDK ? _DermaKineticsUsedCount : _NorbevelUsedCount).IncrementCount();
            }
            catch (Exception ex)
            {
                Program.DisplayException(ex);
            }
            UpdateTreatmentCount();
            UpdateDisplay();
            treatmentInfo.Reset();
        }

        private void PauseButton_Click(object sender, EventArgs e)
        {
            int s = _selectedSocket;
            if (_panels[s] == null || !_panels[s].IsTreatmentRunning())
                return;
            // Toggles the user pause, and _paused flips only after the panel call returns.
            if (_paused[s])
                _panels[s].ResumeTreatment();
            else
                _panels[s].PauseTreatment();
            _paused[s] = !_paused[s];
            UpdateDisplay();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            int s = _selectedSocket;
            if (_panels[s] == null || !_panels[s].IsTreatmentRunning())
                return;
            // Only the stop request is sent here; _paused and the socket flags are reset in
            // panel_TreatmentComplete and UpdateDisplay.
            if (CustomDialog.ShowDialog(this, DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_StopTitle),
                DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_StopQuestion), String.Empty) == DialogResult.OK)
                _panels[s].StopTreatment();
        }

        private void ConfigButton_Click(object sender, EventArgs e)
        {
            using (Keypad keypad = new Keypad())
            {
                keypad.Owner = this;
                keypad.PasswordMode = true;
                keypad.Prompt = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Enter_Admin_PIN);
                keypad.Location = new Point((Width - keypad.Width) / 2, (Height - keypad.Height) / 2);
                // The entered PIN must equal the AdminPIN setting exactly; cancelling or a wrong
                // PIN returns without opening AdminForm.
                if (keypad.ShowDialog() != DialogResult.OK || keypad.Value != DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.AdminPIN))
                    return;
            }

            using (AdminForm admin = new AdminForm())
            {
                admin.Owner = this;
                // AdminForm gets the same counter objects this form uses, and the count label is
                // redrawn after it closes.
                admin.Pic = _pic;
                admin.NorbevelTreatments = _NorbevelTreatments;
                admin.DermaKineticsTreatments = _DermaKineticsTreatments;
                admin.NorbevelUsedCount = _NorbevelUsedCount;
                admin.DermaKineticsUsedCount = _DermaKineticsUsedCount;
                admin.RunTime = _RunTime;
                admin.OperationTime = _OperationTime;
                admin.PanelCounters = _panelCounters;
                admin.ShowDialog();
            }
            UpdateTreatmentCount();
        }

        private void panel_PauseStepReached(int socket, int durationSeconds)
        {
            Console.WriteLine("Socket {0}: pause step of {1} seconds", socket, durationSeconds);
            // Only the socket control is marked here; UpdateDisplay on the next tick sets it again
            // from the panel state.
            _sockets[socket].IsPaused = true;
        }

        private void panel_TreatmentComplete(int socket)
        {
            // Clears the user pause so the next start on this socket begins unpaused.
            _paused[socket] = false;
            _sockets[socket].IsPaused = false;
            _sockets[socket].IsRunning = false;
            if (socket == _selectedSocket)
            {
                treatmentInfo.IsRunning = false;
                treatmentInfo.Reset();
            }
        }

        /// <summary>
        /// Polls every panel once a second; each minute adds to the operation time, the run time
        /// while a treatment runs, and the time of each panel that runs one.
        /// </summary>
        private void _tickTock_Tick(object sender, EventArgs e)
        {
            ClockLabel.Text = DateTime.Now.ToString(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_TimeFormat));
            // Ticks 60, 120 and so on set minute; _ticks counts from the form's creation, not by
            // the wall clock.
            bool minute = (++_ticks % 60) == 0;
            if (minute)
                _OperationTime.IncrementCount();
            bool anyRunning = false;
            try
            {
                for (int i = 0; i < PicConstants.NUM_SOCKETS; i++)
                {
                    if (_panels[i] == null)
                        continue;
                    _panels[i].poll();
                    // A user-paused socket counts as not running, so its minutes add to neither
                    // its panel counter nor RunTime.
                    if (_panels[i].IsTreatmentRunning() && !_paused[i])
                    {
                        anyRunning = true;
                        if (minute)
                            _panelCounters[_panels[i].Info.PanelName].IncrementCount();
                    }
                }
                // RunTime grows by one per minute however many sockets run at once.
                if (minute && anyRunning)
                    _RunTime.IncrementCount();
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                // A polling error is logged, the display is not refreshed for this tick, and the
                // next tick tries again.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Shows each socket's run state and time, the selected socket's treatment state, and the
        /// pause button's text: the countdown while a pause step runs.
        /// </summary>
        private void UpdateDisplay()
        {
            for (int i = 0; i < PicConstants.NUM_SOCKETS; i++)
            {
                Norbevel.Deluxe.HW.Panel panel = _panels[i];
                bool running = panel != null && panel.IsTreatmentRunning();
                // Paused covers both a user pause and a pause step reported by the panel.
                bool paused = running && (_paused[i] || panel._stepcurrentlypaused == 1);
                if (running)
                    _sockets[i].RemainingTime = TimeSpan.FromSeconds(panel.calculateRemainingTreatmentTime());
                _sockets[i].IsRunning = running;
                _sockets[i].IsPaused = paused;

                // Sockets other than the selected one only get their own control updated.
                if (i != _selectedSocket)
                    continue;
                treatmentInfo.currentMode = _modeDK ? "TLi" : "LW";
                treatmentInfo.IsRunning = running;
                treatmentInfo.IsPaused = paused;
                if (running)
                {
                    treatmentInfo.RemainingTime = _sockets[i].RemainingTime;
                    treatmentInfo.RemainingStepTime = TimeSpan.FromSeconds(panel.calculateRemainingStepTime());
                    treatmentInfo.RemainingCycleTime = TimeSpan.FromSeconds(panel.calculateRemainingCycleTime());
                    treatmentInfo.CurrentStep = panel.getCurrentStep();
                    // getCurrentCycle counts from zero, and the display counts from one.
                    treatmentInfo.CurrentCycle = panel.getCurrentCycle() + 1;
                }
                treatmentInfo.Update();

                // A user pause shows the paused text rather than the countdown. With 125 seconds
                // left in a pause step, the countdown shows 2 minutes and 5 seconds.
                if (_paused[i])
                    PauseButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_PauseButtonPaused);
                else if (paused)
                    PauseButton.Text = string.Format(DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_PauseButtonPausedWithCountdown),
                        (int)treatmentInfo.RemainingStepTime.TotalMinutes, treatmentInfo.RemainingStepTime.Seconds);
                else
                    PauseButton.Text = DeluxeStrings.GetLocalizedString(DeluxeStrings.Strings.Main_PauseButtonRunning);
                // Start and step selection need a panel with no running treatment; pause and stop
                // need one running.
                StartButton.Enabled = panel != null && !running;
                PauseButton.Enabled = StopButton.Enabled = running;
                PreviousButton.Enabled = NextButton.Enabled = panel != null && !running;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Every button shares the same colours, font and 55-pixel height; only the text, position,
        /// width and click handler differ.
        /// </summary>
        private static CustomButton CreateButton(DeluxeStrings.Strings text, int x, int y, int width, EventHandler click)
        {
            CustomButton button = new CustomButton();
            button.StartColor = Color.FromArgb(76, 100, 127);
            button.PressedColor = Color.FromArgb(119, 145, 170);
            button.BorderColor = Color.Black;
            button.ForeColor = Color.White;
            button.Font = new Font("Arial", 16F, FontStyle.Bold);
            button.Location = new Point(x, y);
            button.Size = new Size(width, 55);
            button.Text = DeluxeStrings.GetLocalizedString(text);
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Lays out the 800 by 480 borderless screen. The timer is enabled here, but its ticks
        /// arrive only once the message loop runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // treatmentInfo
            // 
            this.treatmentInfo = new TreatmentInfo();
            this.treatmentInfo.Location = new Point(8, 8);
            this.treatmentInfo.BackgroundColor = Color.FromArgb(119, 145, 170);
            this.treatmentInfo.ForegroundColor = Color.Black;
            this.Controls.Add(this.treatmentInfo);

            // 
            // _sockets
            // 
            for (int i = 0; i < PicConstants.NUM_SOCKETS; i++)
            {
                _sockets[i] = new SocketControl();
                _sockets[i].SocketNumber = i + 1;
                _sockets[i].Location = new Point(8 + i * 123, 260);
                _sockets[i].Click += new EventHandler(this.Socket_Click);
                this.Controls.Add(_sockets[i]);
            }

            // 
            // buttons
            // 
            this.StartButton = CreateButton(DeluxeStrings.Strings.Main_StartButton, 570, 8, 220, new EventHandler(this.StartButton_Click));
            this.PauseButton = CreateButton(DeluxeStrings.Strings.Main_PauseButtonRunning, 570, 71, 220, new EventHandler(this.PauseButton_Click));
            this.StopButton = CreateButton(DeluxeStrings.Strings.Main_StopButton, 570, 134, 220, new EventHandler(this.StopButton_Click));
            this.PreviousButton = CreateButton(DeluxeStrings.Strings.Main_PreviousButton, 570, 197, 105, new EventHandler(this.PreviousButton_Click));
            this.NextButton = CreateButton(DeluxeStrings.Strings.Main_NextButton, 685, 197, 105, new EventHandler(this.NextButton_Click));
            this.ModeButton = CreateButton(DeluxeStrings.Strings.Main_ModeButtonLW, 570, 417, 105, new EventHandler(this.ModeButton_Click));
            this.ConfigButton = CreateButton(DeluxeStrings.Strings.Main_ConfigButton, 685, 417, 105, new EventHandler(this.ConfigButton_Click));
            this.Controls.AddRange(new Control[] { StartButton, PauseButton, StopButton, PreviousButton, NextButton, ModeButton, ConfigButton });

            // 
            // TreatmentCountLabel
            // 
            this.TreatmentCountLabel = new Label();
            this.TreatmentCountLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.TreatmentCountLabel.Location = new Point(390, 270);
            this.TreatmentCountLabel.Size = new Size(400, 30);
            // 
            // ClockLabel
            // 
            this.ClockLabel = new Label();
            this.ClockLabel.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.ClockLabel.Location = new Point(390, 310);
            this.ClockLabel.Size = new Size(400, 30);
            this.Controls.Add(this.TreatmentCountLabel);
            this.Controls.Add(this.ClockLabel);

            // 
            // _tickTock
            // 
            this._tickTock = new Timer();
            this._tickTock.Interval = 1000;
            this._tickTock.Tick += new EventHandler(this._tickTock_Tick);
            this._tickTock.Enabled = true;

            // 
            // MainForm
            // 
            this.BackColor = Color.FromArgb(119, 145, 170);
            this.ClientSize = new Size(800, 480);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Load += delegate { UpdateTreatmentCount(); };
            this.ResumeLayout(false);
        }

        #endregion
    }
}
