/*
 * Holds one treatment step. A step is either parsed from a controller response packet in a fixed
 * field order or built from given values. It reports its length in whole seconds and a text label
 * for its LED colour.
 */
using System;

namespace Norbevel.Deluxe.HW
{
    public class ProgramStep
    {
        public byte SocketIndex { get; private set; }
        public byte ProgramIndex { get; private set; }
        public byte StepIndex { get; private set; }
        public byte Flags { get; private set; }
        public TimeSpan Duration { get; set; }
        public byte PowerPercent { get; set; }
        public ushort FrequencyHz { get; set; }

        /// <summary>
        /// Reads fields in packet order: socket, program, step, flags, one duration byte, power,
        /// then a 16-bit frequency. Changing the order of these reads would misplace every later
        /// field.
        /// </summary>
        public ProgramStep(ResponsePacket pkt)
        {
            SocketIndex = pkt.getByte();
            ProgramIndex = pkt.getByte();
            StepIndex   = pkt.getByte();
            Flags       = pkt.getByte();
            // The duration byte counts whole minutes, so it spans 0 to 255 minutes. For example, 5
            // becomes 300 seconds in calculateStepTime.
            Duration    = TimeSpan.FromMinutes(pkt.getByte());
            PowerPercent = pkt.getByte();
            FrequencyHz = pkt.getUShort();            
        }

		public ProgramStep(byte sockindex, byte progindex, byte stepindex, byte flags, TimeSpan duration, byte power_percent, ushort frequency_hz)
		{
			SocketIndex     = sockindex;
			ProgramIndex    = progindex;
			StepIndex       = stepindex;
			Flags           = flags;
			Duration        = duration;
			PowerPercent    = power_percent;
			FrequencyHz     = frequency_hz;
		}

		// Total time for this step.
		public int calculateStepTime()
		{
			// Any fractional second is cut off, so a 90.7-second duration counts as 90.
			return (int)Duration.TotalSeconds;
		}

        public string getLEDText()
        {
            string colortext = "---";
            // Colour flags are checked blue, then red, then IR, so only the first one set is
            // shown. With both blue and red set, the label is "BLUE". With none set, it stays
            // "---".
            if ((Flags & (byte)ProgramStepFlags.LED_BLUE) != 0)
                colortext = "BLUE";
            else if ((Flags & (byte)ProgramStepFlags.LED_RED) != 0)
                colortext = "RED";
            else if ((Flags & (byte)ProgramStepFlags.LED_IR) != 0)
                colortext = "IR";

            // A trailing "*" marks a customizable step, for example "RED*".
            if ((Flags & (byte)ProgramStepFlags.CUSTOMIZABLE) == (byte)ProgramStepFlags.CUSTOMIZABLE)
                colortext += "*";

            return colortext;
        }
    }
}
