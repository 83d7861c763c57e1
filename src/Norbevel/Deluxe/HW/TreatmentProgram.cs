/*
 * Combines a program header with its array of steps. A program is either assembled locally from a
 * panel's socket and a step list, or loaded from the controller by querying the header and then
 * each step by index. Info.NumSteps is the count that the time sums and the customizable check
 * loop over, so it has to agree with the length of Steps. AddStep keeps the two together by
 * growing the array and incrementing the count in one call.
 */
using System;

namespace Norbevel.Deluxe.HW
{
	public class TreatmentProgram
	{
		public ProgramInfo Info { get; set; }
		public ProgramStep[] Steps;

        public ProgramStep getStep(int step_index)
        {
            try
            {
                return Steps[step_index];
            }
            catch (Exception e)
            {
                // Rethrows an index failure with the array length and the requested index added,
                // and keeps the original exception as the inner exception.
                throw new ApplicationException(string.Format("Steps.Length = {0}, requested index = {1}", Steps.Length, step_index), e);
            }
        }
		/// <summary>
		/// Constructor when allocating for a new program.
		/// </summary>
        public TreatmentProgram(Panel panel, string progname, byte progindex, byte numcycles, ProgramStep[] steplist)
		{
            Info = new ProgramInfo(panel.Info.SocketIndex, progindex, progname, (byte)steplist.Length, numcycles);
			Steps = steplist;			
		}

		public void AddStep(ProgramStep step)
		{
			// NumSteps is a byte, so 255 is the largest step count, and this check stops the
			// increment from wrapping to 0.
			if (Info.NumSteps >= byte.MaxValue)
				throw new Exception("Too many steps");

			// Increment the array size by one.
			ProgramStep[] newSteps = new ProgramStep[Info.NumSteps + 1];
			// We seem to have no choice but to copy the existing steps w/ each iteration.
			System.Array.Copy(Steps, newSteps, Steps.Length);
			// Put the new one on the end.
			newSteps[Info.NumSteps++] = step;
			Steps = newSteps;
		}

        public TreatmentProgram(PicController pic, byte socket_index, byte program_index)
        {
            // The header is read first because its NumSteps sets the array size and the range of
            // step indexes queried below.
            Info = pic.queryProgramInfo(socket_index, program_index);

            Console.WriteLine("  Program {0}: Name={1}, NumSteps={2}, NumCycles={3}", Info.ProgramIndex, Info.ProgramName, Info.NumSteps, Info.NumCycles);
            Steps = new ProgramStep[Info.NumSteps];
            for (byte i = 0; i < Info.NumSteps; i++)
            {
                Steps[i] = pic.queryStepInfo(socket_index, program_index, i);
                Console.WriteLine("    Step {0}: flags={1}, minutes={2}, power={3}, frequency={4}", Steps[i].StepIndex, Steps[i].Flags, Steps[i].Duration, Steps[i].PowerPercent, Steps[i].FrequencyHz);
            }
        }
		// Total time for all the steps in one soak-cycle.
		public int calculateCycleTime()
		{
			int total_secs = 0;

			for (byte i = 0; i < this.Info.NumSteps; i++)
				total_secs += Steps[i].calculateStepTime();

			return total_secs;
		}

        public int calculateProgramTime()
        {
            // For example, steps of 5 and 10 minutes give 900 seconds per cycle, and 3 cycles give
            // 2700 seconds.
            return calculateCycleTime() * Info.NumCycles;
        }

        public bool IsCustomizeable()
        {
            for (int i = 0; i < Info.NumSteps; ++i)
            {
                // Returns true at the first step whose flags include CUSTOMIZABLE.
                if ((getStep(i).Flags & (byte)ProgramStepFlags.CUSTOMIZABLE) == (byte)ProgramStepFlags.CUSTOMIZABLE)
                    return true;
            }
            return false;
        }
    }
}
