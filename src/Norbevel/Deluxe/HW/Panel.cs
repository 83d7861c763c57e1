/*
 * Drives one panel in one controller socket through a treatment program. The constructor reads the
 * panel's info and programs. StartTreatment starts step 0 on the controller, and poll, called
 * repeatedly, advances to the next step or cycle once the controller reports the socket idle.
 * Pause steps (flags 0) raise PauseStepReached, and a finished or stopped run raises
 * TreatmentComplete. The public pause fields are shared between OnPauseStep, StartCurrentStep and
 * calculateRemainingTreatmentTime, so the remaining-time figure depends on the order in which
 * these run.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Norbevel.Deluxe.HW
{
	public class Panel
	{
		public PicController Pic { get; private set; }
		public PanelInfo Info { get; private set; }
		TreatmentProgram[] ProgramArray;
		TreatmentProgram CurrentTreatmentProgram;
		byte CurrentStep;
		byte CurrentCycle;
		int CycleTime;

		/// <summary>
		/// Last value returned by calculateRemainingTreatmentTime; OnPauseStep reads it to freeze
		/// the displayed time.
		/// </summary>
		public int _time;
		public int _startflag = 0;
		public int _treatmenthaspausestep;
        public int _totalpauselength;
        public int _totalpauselength_runfirst;
        public int _totalpauselength_static;
        public int _stepcurrentlypaused;
        public int _timewhenpaused;

        public Panel(PicController pic, byte socket_index)
		{
			this.Pic = pic;
			this.Info = pic.queryPanelInfo(socket_index);

			System.Console.WriteLine("Panel {0}: Type={1}, Name={2}, NumPrograms={3}", Info.SocketIndex,
				Info.PanelType, Info.PanelName, Info.NumPrograms);

			// One TreatmentProgram is built per program index, each loading its data from the
			// controller through Pic.
			ProgramArray = new TreatmentProgram[Info.NumPrograms];
			for (byte i = 0; i < Info.NumPrograms; i++) {
				ProgramArray[i] = new TreatmentProgram(Pic, socket_index, i);
			}
		}

		/// <summary>
		/// Returns the first step, across all programs in order, whose flags match when the
		/// STEPFLAG_SOCKET_1_ONLY bit is ignored on both sides; for example flags 0x82 match a step
		/// with flags 0x02. Returns null if none match.
		/// </summary>
		public ProgramStep findCompatibleStep(byte flags)
		{
			for (int i = 0; i < Info.NumPrograms; i++) { 
				var p = ProgramArray[i];
				for (int j = 0; j < p.Info.NumSteps; j++) {
					if ((p.getStep(j).Flags & (~(PicConstants.STEPFLAG_SOCKET_1_ONLY))) == (flags & ~(PicConstants.STEPFLAG_SOCKET_1_ONLY)))
						return p.getStep(j);
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a step under program index 0 of this panel's socket without sending anything to
		/// the controller.
		/// </summary>
		public ProgramStep createCustomProgramStep(byte idx, byte flags, TimeSpan duration, byte power_percent,
			ushort frequency_hz)
		{
			byte socket_index = Info.SocketIndex;
			byte program_index = 0;
			byte step_index = idx;
			return new ProgramStep(socket_index, program_index, step_index, flags, duration,
				power_percent, frequency_hz);
		}

		public TreatmentProgram getProgram(int program_index)
		{
			return ProgramArray[program_index];
		}

		public int getCurrentCycle()
		{
			return CurrentCycle;
		}

		public int getCurrentStep()
		{
			return CurrentStep;
		}

		public bool IsTreatmentRunning()
		{
			return CurrentTreatmentProgram != null;
		}

		/// <summary>
		/// TreatmentComplete is raised here as well, so listeners cannot tell a manual stop from a
		/// finished treatment.
		/// </summary>
		public void StopTreatment()
		{
			Pic.stopStep(Info.SocketIndex);
            CurrentTreatmentProgram = null;
            OnTreatmentComplete(Info.SocketIndex);
			_startflag = 0;

        }

        public void PauseTreatment()
		{
			Pic.pauseStep(Info.SocketIndex);
		}

		public void ResumeTreatment()
		{
			Pic.resumeStep(Info.SocketIndex);
		}

		public delegate void IntIntHandler(int i, int j);
		public event IntIntHandler PauseStepReached;
		/// <summary>
		/// Runs before the pause step is started. It sets the frozen time one second below the last
		/// computed remaining time and subtracts the pause duration from _totalpauselength.
		/// </summary>
		private void OnPauseStep(int socketIndex, int DurationSeconds)
		{
            var handler = PauseStepReached;
			if (handler != null)
				handler(socketIndex, DurationSeconds);

            _timewhenpaused = _time - 1;
            _totalpauselength = _totalpauselength - DurationSeconds;
            System.Console.WriteLine("Adding {0} seconds back to pauselength. New pause length is {1}",
                DurationSeconds, _totalpauselength);
            System.Console.WriteLine("Seconds paused for this step: {0}", DurationSeconds);
            System.Console.WriteLine("Line 1107: Pause Step");
        }

		public delegate void IntHandler(int i);
		public event IntHandler TreatmentComplete;
		private void OnTreatmentComplete(int socketIndex)
		{
            var handler = TreatmentComplete;
            if (handler != null)
				handler(socketIndex);
		}

		/// <summary>
		/// Flags 0 marks a pause step. The event fires before startStep so the pause bookkeeping is
		/// in place, and _stepcurrentlypaused is set afterwards for the time estimate.
		/// </summary>
		private void StartCurrentStep()
		{
			var step = CurrentTreatmentProgram.getStep(CurrentStep);
            if (step.Flags == 0)
            {
                OnPauseStep(Info.SocketIndex, (int)step.Duration.TotalSeconds);
            }
            // The step time is cast to ushort, so it must fit in 0–65535 seconds.
            Pic.startStep(Info.SocketIndex, 1, CurrentStep, step.PowerPercent,
					step.FrequencyHz, (ushort)step.calculateStepTime(), step.Flags);
			Pic.refreshSocketStatus(Info.SocketIndex);
            if (step.Flags == 0)
                _stepcurrentlypaused = 1;
            else
                _stepcurrentlypaused = 0;
            System.Console.WriteLine("Started next step: {0}", step.Flags);
            System.Console.WriteLine("0 = Pause, 2 = Red, 4 = Blue");
        }

		/// <summary>
		/// Any running treatment is stopped first, which raises TreatmentComplete and clears
		/// _startflag. _startflag is set only after that, so the next time estimate adds the static
		/// pause length once.
		/// </summary>
		public void StartTreatment(TreatmentProgram p)
		{
			if (CurrentTreatmentProgram != null)
				StopTreatment();
            // A treatment stopped before its pauses ran leaves their length behind.
            _totalpauselength = 0;
            _startflag = 1;
			CurrentTreatmentProgram = p;
			CurrentStep = 0;
			CurrentCycle = 0;
			CycleTime = CurrentTreatmentProgram.calculateCycleTime();
			StartCurrentStep();
		}

		/// <summary>
		/// Only PROGRAMSTATE_IDLE advances; running, paused, error and unknown states wait. A
		/// detached panel drops the treatment without raising TreatmentComplete.
		/// </summary>
		public void poll()
		{
			if (CurrentTreatmentProgram == null)
				return;

			var status = Pic.getSocketStatus(Info.SocketIndex);
			if (status.SocketState != PicConstants.SOCKETSTATE_PANEL_ATTACHED) {
				CurrentTreatmentProgram = null;
			}
			else {
				switch (status.ProgramState) {
					case PicConstants.PROGRAMSTATE_PAUSED:
						return;

					case PicConstants.PROGRAMSTATE_RUNNING:
						return;

					case PicConstants.PROGRAMSTATE_ERROR:
						return;

					case PicConstants.PROGRAMSTATE_IDLE:
						break;

					default:
						return;
				}

				// With 3 steps and 2 cycles, finishing step 2 in cycle 0 gives step 3 ≥ 3, cycle 1
				// < 2, so step 0 restarts. Finishing step 2 in cycle 1 gives cycle 2 ≥ 2, which
				// completes the treatment.
				CurrentStep++;
				if (CurrentStep >= CurrentTreatmentProgram.Info.NumSteps) {
					CurrentCycle++;
					if (CurrentCycle >= CurrentTreatmentProgram.Info.NumCycles) {
						CurrentTreatmentProgram = null;
						OnTreatmentComplete(Info.SocketIndex);
						return;
					}
					CurrentStep = 0;
				}
				StartCurrentStep();
			}
		}

		/// <summary>
		/// Sums the controller's seconds left on the current step, the later steps of this cycle
		/// and the full cycles still to come. With three 60 s steps, CycleTime 180 and 3 cycles,
		/// being at cycle 0, step 1 with 20 s left gives 20 + 60 + 2×180 = 440.
		/// </summary>
		public int calculateRemainingTreatmentTime()
		{
			if (CurrentTreatmentProgram == null)
				return 0;

			var status = Pic.getSocketStatus(Info.SocketIndex);
			int seconds = status.SecondsRemaining;

			// The pause path subtracts _totalpauselength, derived from step 1's time times
			// NumCycles. While a pause step runs, it returns the frozen _timewhenpaused instead.
			if (_treatmenthaspausestep == 1)
            {
                _totalpauselength_runfirst = (CurrentTreatmentProgram.getStep(1).calculateStepTime()*CurrentTreatmentProgram.Info.NumCycles);
                _totalpauselength_static = _totalpauselength_runfirst;
                System.Console.WriteLine("_totalpauselength_static: {0}",_totalpauselength_static);
                seconds -= _totalpauselength;
                System.Console.WriteLine("1st if passes. Currently subtracting {0} seconds from total",_totalpauselength);
                for (int i = (CurrentStep+1); i < CurrentTreatmentProgram.Info.NumSteps; i++)
                {
                    seconds += CurrentTreatmentProgram.getStep(i).calculateStepTime();
                    System.Console.WriteLine("1st for passes");
                }
                if (_startflag == 1)
                {
                    _totalpauselength = _totalpauselength + _totalpauselength_static;
                    _startflag = 0;
                }

                if (_stepcurrentlypaused == 1)
                {
                    seconds = _timewhenpaused;
                    System.Console.WriteLine("2nd if passes");
                }
                else
                {
                    int cyclesLeft = CurrentTreatmentProgram.Info.NumCycles - (CurrentCycle + 1);
                    if (cyclesLeft > 0)
                    {
                        seconds += ( cyclesLeft * CycleTime );
                        System.Console.WriteLine("3rd if passes");
                    }
                }
                    }
			else { 
			for (int i = (CurrentStep+1); i < CurrentTreatmentProgram.Info.NumSteps; i++) {
				seconds += CurrentTreatmentProgram.getStep(i).calculateStepTime();
				}
			int c = CurrentTreatmentProgram.Info.NumCycles - (CurrentCycle+1);
			if (c > 0) {
				seconds += c * CycleTime;
				}
				}
			_time = seconds;
			return seconds;
		}

        /// <summary>
        /// Covers only the current cycle. On the final cycle, the last step is left out of the sum
        /// unless it is a pause step.
        /// </summary>
        public int calculateRemainingCycleTime()
        {
            if (CurrentTreatmentProgram == null)
                return 0;

            var status = Pic.getSocketStatus(Info.SocketIndex);
            int seconds = status.SecondsRemaining;

            for (int i = (CurrentStep + 1); i < CurrentTreatmentProgram.Info.NumSteps; i++) {
				if ((CurrentCycle >= CurrentTreatmentProgram.Info.NumCycles - 1 && i >= CurrentTreatmentProgram.Info.NumSteps - 1)
					&&	CurrentTreatmentProgram.getStep(i).Flags != 0) continue;

				seconds += CurrentTreatmentProgram.getStep(i).calculateStepTime();
			}

            return seconds;
        }

        /// <summary>
        /// Reads the controller's countdown for the running step directly.
        /// </summary>
        public int calculateRemainingStepTime()
        {
            if (CurrentTreatmentProgram == null)
                return 0;

            return Pic.getSocketStatus(Info.SocketIndex).SecondsRemaining;
        }
	}
}
