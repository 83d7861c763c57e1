/*
 * Test runner: each test goes through the program's own classes against the controller board
 * stand-in (stubs/picboard.py on the pseudo-terminal that tests/run starts), under Xvfb. Exits
 * non-zero when a test fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Norbevel.Deluxe.HW;
using Norbevel.Deluxe.UI;

/// <summary>
/// Runs every test through Run, which catches a failure, counts it and moves on, so Main's exit
/// code reflects all tests. Board tests share one PicController opened on the first argument's
/// port. The second argument then becomes the configured PORT, and one MainForm is built and shown
/// for the window tests. Those run in order and share the form's treatment counter and panels.
/// Handlers that open modal forms go through WithDialogs, whose timer answers each one, and private
/// members are reached by reflection through Call, Field and CountOf.
/// </summary>
static class Tests
{
	/// <summary>
	/// Opened once in Main and used by every board test and the panels built on it, so socket state
	/// carries from one test into the next.
	/// </summary>
	static PicController pic;
	/// <summary>
	/// Incremented by Run and read by Main to choose the exit code.
	/// </summary>
	static int failures;

	/// <summary>
	/// Throws rather than returning, so the first failed check ends the test and Run prints the
	/// message after "expected".
	/// </summary>
	static void Check(bool condition, string what)
	{
		if (!condition)
			throw new Exception("expected " + what);
	}

	/// <summary>
	/// Builds one red step per given duration, numbering step i as i. For example,
	/// ShortProgram(panel, 2, 1, 1) gives two one-second steps repeated for 2 cycles.
	/// </summary>
	static TreatmentProgram ShortProgram(Norbevel.Deluxe.HW.Panel panel, byte cycles, params int[] seconds)
	{
		var steps = new ProgramStep[seconds.Length];
		for (int i = 0; i < seconds.Length; i++)
			steps[i] = panel.createCustomProgramStep((byte)i, PicConstants.STEPFLAG_RED,
				TimeSpan.FromSeconds(seconds[i]), 100, 10);
		return new TreatmentProgram(panel, "Short", 1, cycles, steps);
	}

	static void PanelRunsTreatmentStepByStepToCompletion()
	{
		var panel = new Norbevel.Deluxe.HW.Panel(pic, 0);
		Check(panel.Info.PanelName == "LW Panel" && panel.Info.NumPrograms == 2, "the panel read from the board");
		// Stays -1 until TreatmentComplete fires, which hands over the socket number.
		int completed = -1;
		var seen = new List<string>();
		panel.TreatmentComplete += s => completed = s;
		panel.StartTreatment(ShortProgram(panel, 2, 1, 1));
		// At most 100 polls 100 ms apart, about ten seconds, and it stops as soon as the event has
		// fired.
		for (int i = 0; i < 100 && completed < 0; i++)
		{
			// The position is read before each poll, so the 0/0 left by StartTreatment is
			// captured; repeats are skipped, leaving each position once in the order reached.
			string at = panel.getCurrentCycle() + "/" + panel.getCurrentStep();
			if (!seen.Contains(at))
				seen.Add(at);
			panel.poll();
			Thread.Sleep(100);
		}
		Check(completed == 0 && !panel.IsTreatmentRunning(), "TreatmentComplete on socket 0");
		// Two cycles of two steps give exactly 0/0 0/1 1/0 1/1.
		Check(string.Join(" ", seen) == "0/0 0/1 1/0 1/1", "cycles and steps in order, got " + string.Join(" ", seen));
	}

	static void PauseHoldsTheStepAndResumeContinuesIt()
	{
		var panel = new Norbevel.Deluxe.HW.Panel(pic, 0);
		// One cycle of a single two-second step.
		panel.StartTreatment(ShortProgram(panel, 1, 2));
		panel.PauseTreatment();
		// Sleeps past the step's two seconds, so an unpaused step would already have run out.
		Thread.Sleep(2500);
		panel.poll();
		var status = pic.getSocketStatus(0);
		// Reads the board directly, which must still report the full 2 seconds.
		Check(status.ProgramState == PicConstants.PROGRAMSTATE_PAUSED && status.SecondsRemaining == 2, "the paused step to keep its time");
		Check(panel.IsTreatmentRunning(), "a paused treatment to stay running");
		panel.ResumeTreatment();
		// 2.5 s covers the two seconds left after resuming.
		Thread.Sleep(2500);
		panel.poll();
		Check(!panel.IsTreatmentRunning(), "the resumed step to run out");
	}

	static void RemainingTimeLeavesOutPausesAfterAStoppedTreatment()
	{
		// Socket 2's program has a one-minute pause between two one-minute steps.
		var panel = new Norbevel.Deluxe.HW.Panel(pic, 1);
		// The field is set before each start and left for both runs.
		panel._treatmenthaspausestep = 1;
		var seen = new List<int>();
		for (int run = 0; run < 2; run++)
		{
			panel.StartTreatment(panel.getProgram(0));
			// Only the second call's result is kept, so asking twice must not change the answer.
			panel.calculateRemainingTreatmentTime();
			seen.Add(panel.calculateRemainingTreatmentTime());
			panel.StopTreatment();
		}
		// Two one-minute steps without the pause give 120 s. More than 110 allows for elapsed
		// time, and a second run within 1 s of the first shows that StopTreatment left nothing
		// behind.
		Check(seen[0] > 110 && seen[0] <= 120 && Math.Abs(seen[1] - seen[0]) <= 1, "two minutes left each run, got " + string.Join(" ", seen));
	}

	static void StopEndsTheTreatmentOnTheBoard()
	{
		var panel = new Norbevel.Deluxe.HW.Panel(pic, 1);
		int completed = -1;
		panel.TreatmentComplete += s => completed = s;
		// A 60-second step cannot end on its own before the stop.
		panel.StartTreatment(ShortProgram(panel, 1, 60));
		panel.StopTreatment();
		// completed is checked straight after StopTreatment, so the event must have fired within
		// that call, carrying socket 1.
		Check(completed == 1 && pic.getSocketStatus(1).ProgramState == PicConstants.PROGRAMSTATE_IDLE, "the board idle after stop");
	}

	static void FramingBytesInTheBodyAreEscaped()
	{
		// 253 seconds and 0xFEFC Hz put EOP, ESC and SOP bytes into the body.
		pic.startStep(0, 1, 0, 0xFF, 0xFEFC, 253, PicConstants.STEPFLAG_RED);
		// Read while the step is still running; the step is stopped before checking so the socket
		// is left idle even when a check fails.
		var status = pic.getSocketStatus(0);
		pic.stopStep(0);
		// Only if the escaped bytes reached the board intact does it echo 253 seconds back.
		Check(status.ProgramState == PicConstants.PROGRAMSTATE_RUNNING && status.SecondsRemaining == 253, "the board to read 253 s");
		Check(pic.FirmwareIdentity.Signature == "PICSTANDIN" && pic.FirmwareIdentity.SerialNumber == 4242, "the firmware identity");
	}

	static void EmptySocketIsRefused()
	{
		try
		{
			// This socket has no panel. Only ApplicationException counts as a pass; any other
			// exception reaches Run as a failure, and no exception reaches the throw below.
			pic.queryPanelInfo(2);
		}
		catch (ApplicationException)
		{
			return;
		}
		throw new Exception("expected an error for the empty socket");
	}

	static void ButtonDrawsAtAnySizeAndClicksOnlyForItsOwnKeyPress()
	{
		using (var form = new Form())
		{
			var button = new LanraTec.CustomButton { Size = new Size(80, 40) };
			int clicks = 0;
			button.Click += delegate { clicks++; };
			form.Controls.Add(button);
			// A second button at its default size, never sized or coloured by the test.
			form.Controls.Add(new LanraTec.CustomButton());
			// Drawn with the default colours, before any is assigned.
			using (var bitmap = new Bitmap(80, 40))
				button.DrawToBitmap(bitmap, new Rectangle(0, 0, 80, 40));
			// An arrow moves the focus on; a Space key-up then is no press of this button.
			Call(button, "OnKeyDown", new KeyEventArgs(Keys.Left));
			// Call reaches the key handlers by reflection.
			Call(button, "OnKeyUp", new KeyEventArgs(Keys.Space));
			Check(clicks == 0, "no click from a key-up without its key-down");
			Call(button, "OnKeyDown", new KeyEventArgs(Keys.Space));
			Call(button, "OnKeyUp", new KeyEventArgs(Keys.Space));
			Check(clicks == 1, "a click from Space");
			// Shrinking to an empty size must not throw; disposing the form at the end of the
			// using then disposes both buttons.
			button.Size = Size.Empty;
		}
	}

	static void CiphersReadBackWhatTheyWrote()
	{
		// The cipher types and methods are non-public, so everything here goes through reflection.
		Type crypto = typeof(Norbevel.Shell.CryptoLib);
		Type action = crypto.GetNestedType("CryptoAction", BindingFlags.NonPublic);
		// Enum values 1 and 2 are passed as the encrypt and decrypt actions.
		object encrypt = Enum.ToObject(action, 1), decrypt = Enum.ToObject(action, 2);
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
		// The overload is picked by its exact parameter types.
		var text = crypto.GetMethod("EncryptOrDecryptDES", flags, null, new[] { typeof(string), typeof(string), typeof(string), action }, null);
		// Padding to 200 characters makes the text span many cipher blocks.
		string log = "Rejuvenate, 2 cycles".PadRight(200, '.');
		string secret = (string)text.Invoke(null, new object[] { log, "8charkey", "sixteen char iv!", encrypt });
		Check((string)text.Invoke(null, new object[] { secret, "8charkey", "sixteen char iv!", decrypt }) == log, "the text back");

		string plain = Path.GetTempFileName(), sealedFile = Path.GetTempFileName(), opened = Path.GetTempFileName();
		File.WriteAllText(plain, log);
		var file = crypto.GetMethod("EncryptOrDecrypt", flags);
		// CryptoType value 0 is the one passed to both file calls.
		object des = Enum.ToObject(crypto.GetNestedType("CryptoType", BindingFlags.NonPublic), 0);
		// The same eight bytes serve as key and IV.
		byte[] key = { 1, 2, 3, 4, 5, 6, 7, 8 };
		file.Invoke(null, new object[] { des, plain, sealedFile, key, key, encrypt });
		file.Invoke(null, new object[] { des, sealedFile, opened, key, key, decrypt });
		// Trailing NUL characters are trimmed so padding at the end of the decrypted file does not
		// fail the comparison.
		Check(File.ReadAllText(opened).TrimEnd('\0') == log, "the file back");
	}

	// Runs action on the form's thread while closing each dialog it opens; returns their texts.
	static List<string> WithDialogs(Action action, string keypadEntry = null, DialogResult answer = DialogResult.Cancel)
	{
		var texts = new List<string>();
		// A Windows Forms timer ticks on the UI thread, so it still fires while action is blocked
		// inside a modal form's message loop.
		var timer = new System.Windows.Forms.Timer { Interval = 300 };
		timer.Tick += delegate
		{
			// The open forms are copied first because closing one changes Application.OpenForms
			// during the loop.
			foreach (Form f in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
				if (f.Modal && f is LanraTec.Keypad && keypadEntry != null)
				{
					((LanraTec.Keypad)f).Value = keypadEntry;
					// A keypad is answered with the entry and left out of the returned texts.
					f.DialogResult = DialogResult.OK;
				}
				else if (f.Modal)
				{
					texts.Add(f.GetType().Name + (f.Owner != null ? " of " + f.Owner.GetType().Name : "") + ": " + AllText(f));
					// Setting DialogResult on a modal form closes it, and ShowDialog returns that
					// value to the code under test.
					f.DialogResult = answer;
				}
		};
		timer.Start();
		action();
		timer.Stop();
		return texts;
	}

	/// <summary>
	/// Joins the Text of the control and all its descendants, depth first, with spaces between.
	/// </summary>
	static string AllText(Control c)
	{
		string s = c.Text;
		foreach (Control child in c.Controls)
			s += " " + AllText(child);
		return s;
	}

	/// <summary>
	/// Finds a public or non-public instance method by name alone, so an overloaded name would
	/// throw an ambiguous-match error.
	/// </summary>
	static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
			.Invoke(target, args);
	}

	static void Press(MainForm form, string handler)
	{
		// Click handlers take (sender, EventArgs); the sender is passed as null.
		Call(form, handler, null, EventArgs.Empty);
	}

	static int CountOf(object counter)
	{
		// The counter's type is not referenced here, so Count is read by reflection.
		return (int)counter.GetType().GetProperty("Count").GetValue(counter, null);
	}

	static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	static void MainWindowStartNeedsATreatmentLeftAndUsesOne(MainForm form)
	{
		// The same counter is used by later window tests, so each step sets the count it needs.
		var counter = Field<object>(form, "_NorbevelTreatments");
		var panel = Field<Norbevel.Deluxe.HW.Panel[]>(form, "_panels")[0];
		Call(counter, "SetCount", 0);
		var dialogs = WithDialogs(() => Press(form, "StartButton_Click"));
		// Exactly one dialog is expected, and it must carry the out-of-treatments message.
		Check(dialogs.Count == 1 && dialogs[0].Contains("Out of LW treatments."), "the out-of-treatments message");
		Check(!panel.IsTreatmentRunning() && CountOf(counter) == 0, "no start without treatments");

		Call(counter, "SetCount", 1);
		WithDialogs(() => Press(form, "StartButton_Click"));
		// One start takes the count from 1 to 0.
		Check(panel.IsTreatmentRunning() && CountOf(counter) == 0, "a start to use one treatment");
		WithDialogs(() => Press(form, "PauseButton_Click"));
		Check(panel.Pic.getSocketStatus(0).ProgramState == PicConstants.PROGRAMSTATE_PAUSED, "the pause button to pause the board");
		// Wrapped so that any modal form opened during the stop is closed instead of blocking.
		WithDialogs(() => panel.StopTreatment());
		Check(!panel.IsTreatmentRunning(), "stop to end it");

		// The next treatment on socket 1 is the customizable one: it opens the customize screen.
		Press(form, "NextButton_Click");
		// Set back to 1 because the earlier start used the last treatment.
		Call(counter, "SetCount", 1);
		// OK accepts the customize screen so the treatment starts.
		var custom = WithDialogs(() => Press(form, "StartButton_Click"), null, DialogResult.OK);
		Check(custom.Count == 1 && custom[0].StartsWith("AddLWForm"), "the customize screen, got " + string.Join("|", custom));
		var status = panel.Pic.getSocketStatus(0);
		Check(panel.IsTreatmentRunning() && status.SecondsRemaining > 110 && status.SecondsRemaining <= 120, "the customized step running");
		WithDialogs(() => panel.StopTreatment());
	}

	static void ConfigOpensTheAdminScreenOnlyForTheAdminPin(MainForm form)
	{
		// Assumes 9999 is not the admin PIN. The keypad is answered but not recorded, so an empty
		// list means nothing else opened.
		var dialogs = WithDialogs(() => Press(form, "ConfigButton_Click"), "9999");
		Check(dialogs.Count == 0, "no admin screen for a wrong PIN");
		dialogs = WithDialogs(() => Press(form, "ConfigButton_Click"),
			DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.AdminPIN));
		// The recorded text names the owner, which must be the main window.
		Check(dialogs.Count == 1 && dialogs[0].StartsWith("AdminForm of MainForm"), "the admin screen over the main window");
	}

	static void UsbRefillIsCheckedBeforeItCounts(MainForm form)
	{
		var counter = Field<object>(form, "_NorbevelTreatments");
		Call(counter, "SetCount", 0);
		string stick = "/media/pi/TESTSTICK";
		Directory.CreateDirectory(stick);
		// The second word is not a number.
		File.WriteAllText(Path.Combine(stick, "refill.txt"), "1234 notanumber");
		var dialogs = WithDialogs(form.CheckForUSBTreatments);
		Check(dialogs.Count == 1 && dialogs[0].Contains("Refill is invalid"), "an invalid refill refused");
		// Numeric but wrong, so the counter must stay at 0.
		File.WriteAllText(Path.Combine(stick, "refill.txt"), "1234 5678");
		dialogs = WithDialogs(form.CheckForUSBTreatments);
		Check(dialogs.Count == 1 && dialogs[0].Contains("Refill is invalid") && CountOf(counter) == 0, "a wrong unlock code refused");
		// With the directory removed, the third call finds no file.
		Directory.Delete(stick, true);
		dialogs = WithDialogs(form.CheckForUSBTreatments);
		Check(dialogs.Count == 1 && dialogs[0].Contains("No USB treatment file found"), "the missing-file message");
	}

	static void MainWindowReadsTheBoardAtStart(MainForm form)
	{
		// One list per socket, null for an empty socket.
		var treatments = Field<List<MainForm.Treatment>[]>(form, "_treatments");
		Check(treatments[0].Count == 2 && treatments[0][0].Name == "Rejuvenate" && treatments[0][0].Cycles == 2, "socket 1 treatments");
		Check(treatments[0][0].Steps.Count == 2 && treatments[0][0].calculateProgramTime() == 240, "Rejuvenate steps and time");
		Check(treatments[1].Count == 1 && treatments[2] == null, "socket 2 treatments and an empty socket 3");
		Check(File.Exists(Path.Combine(DeluxeConfig.GetConfigDirectory(), "UIConfig.cfg")), "the settings file written");

		// A save before any setting is read, as at a start, keeps what the file holds.
		string port = DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.PORT);
		// Clearing the cached settings makes the save run before any read, as at a start.
		typeof(DeluxeConfig).GetField("_config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		WithDialogs(() => DeluxeConfig.SaveConfiguration());
		Check(DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.PORT) == port, "the saved settings kept");
	}

	static void TreatmentTimeLeavesOutItsPauses()
	{
		// The pause step sets no flags.
		var red = new MainForm.TreatmentStep { Duration = 60, Flags = PicConstants.STEPFLAG_RED };
		var pause = new MainForm.TreatmentStep { Duration = 60 };
		var info = new TreatmentInfo();
		var shown = new List<string>();
		foreach (var steps in new[] { new[] { red, pause }, new[] { red, red } })
		{
			info.Treatment = new MainForm.Treatment { Name = "Two", Cycles = 2, Steps = new List<MainForm.TreatmentStep>(steps) };
			// Reset recomputes the time label from the new treatment.
			info.Reset();
			shown.Add(Field<Label>(info, "TreatmentTimeDisplay").Text);
		}
		// Only red steps count: red plus pause over 2 cycles is 2 × 60 s = 02:00, and red plus red
		// is 2 × 120 s = 04:00.
		Check(shown[0].EndsWith(" 02:00") && shown[1].EndsWith(" 04:00"), "2 and 4 minutes, got " + string.Join(" | ", shown));
	}

	static void DiagnosticsReadTheBoardAndRefreshStaysReachable(MainForm form)
	{
		using (var admin = new AdminForm())
		{
			// Uses the form's own controller field.
			admin.Pic = Field<PicController>(form, "_pic");
			Call(admin, "RefreshPicStatusButton_Click", null, EventArgs.Empty);
			Check(Field<TextBox>(admin, "PicStatusLabel").Text.Contains("PICSTANDIN"), "the firmware identity shown");
			// Both bounds are in the parent's coordinates, so the buttons must not overlap on
			// screen.
			Check(!Field<Button>(admin, "CloseDiagButton").Bounds.IntersectsWith(Field<Button>(admin, "PicStatusButton").Bounds),
				"the hide button beside the refresh button, not over it");
		}
	}

	static void UpdateRunsToItsEnd()
	{
		string log = "/tmp/norbevel-host.log";
		// Deleted first so a line left by an earlier run cannot pass.
		File.Delete(log);
		using (var admin = new AdminForm())
			Call(admin, "UpdateFormOKButton_Click", null, EventArgs.Empty);
		Func<bool> finished = () => File.Exists(log) && File.ReadAllText(log).Contains("lwupdate ran");
		// The update runs on after the handler returns, so the log is polled for up to about ten
		// seconds.
		for (int i = 0; i < 100 && !finished(); i++)
			Thread.Sleep(100);
		Check(finished(), "the update script to finish");
	}

	static void Run(string name, Action test)
	{
		try
		{
			test();
			Console.WriteLine("ok   " + name);
		}
		catch (Exception ex)
		{
			failures++;
			// Exceptions thrown inside reflection calls arrive wrapped, so the inner message is
			// printed when there is one.
			Console.WriteLine("FAIL " + name + ": " + (ex.InnerException ?? ex).Message);
		}
	}

	/// <summary>
	/// Windows Forms needs a single-threaded apartment on the UI thread.
	/// </summary>
	[STAThread]
	static int Main(string[] args)
	{
		pic = new PicController(args[0]);
		Run("panel runs a treatment step by step to completion", PanelRunsTreatmentStepByStepToCompletion);
		Run("pause holds the step and resume continues it", PauseHoldsTheStepAndResumeContinuesIt);
		Run("remaining time leaves out pauses after a stopped treatment", RemainingTimeLeavesOutPausesAfterAStoppedTreatment);
		Run("stop ends the treatment on the board", StopEndsTheTreatmentOnTheBoard);
		Run("framing bytes in the body are escaped", FramingBytesInTheBodyAreEscaped);
		Run("an empty socket is refused", EmptySocketIsRefused);
		Run("a button draws at any size and clicks only for its own key press", ButtonDrawsAtAnySizeAndClicksOnlyForItsOwnKeyPress);
		Run("the ciphers read back what they wrote", CiphersReadBackWhatTheyWrote);
		Run("the treatment time leaves out its pauses", TreatmentTimeLeavesOutItsPauses);
		Run("the update runs to its end", UpdateRunsToItsEnd);

		// Set before MainForm is built so the form reads this port.
		DeluxeConfig.SetConfigValue(DeluxeConfig.Settings.PORT, args[1]);
		MainForm form = null;
		Run("main window reads the board at start", () => { form = new MainForm(); MainWindowReadsTheBoardAtStart(form); });
		// The window tests are skipped when building the form failed.
		if (form != null)
		{
			form.Show();
			Run("start needs a treatment left and uses one", () => MainWindowStartNeedsATreatmentLeftAndUsesOne(form));
			Run("config opens the admin screen only for the admin PIN", () => ConfigOpensTheAdminScreenOnlyForTheAdminPin(form));
			Run("a USB refill is checked before it counts", () => UsbRefillIsCheckedBeforeItCounts(form));
			Run("diagnostics read the board and refresh stays reachable", () => DiagnosticsReadTheBoardAndRefreshStaysReachable(form));
		}
		Console.WriteLine(failures == 0 ? "all passed" : failures + " failed");
		// Zero when every test passed, otherwise 1.
		return failures == 0 ? 0 : 1;
	}
}
