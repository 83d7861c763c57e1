/*
 * Carries a program's header: socket, program index, name, step count and cycle count. It is built
 * from given values or parsed from a response in that order, with the name read as a fixed 20-byte
 * ASCII field.
 */
namespace Norbevel.Deluxe.HW
{
    public class ProgramInfo
    {
        public byte SocketIndex { get; set; }
        public byte ProgramIndex { get; set; }
        public string ProgramName { get; set; }
        public byte NumSteps { get; set; }
        public byte NumCycles { get; set; }

		public ProgramInfo(byte sockindex, byte progindex, string progname, byte numsteps, byte numcycles)
		{
			SocketIndex = sockindex;
			ProgramIndex = progindex;
			ProgramName = progname;
			NumSteps = numsteps;
			NumCycles = numcycles;
		}
		public ProgramInfo(ResponsePacket pkt)
		{
			SocketIndex = pkt.getByte();
			ProgramIndex = pkt.getByte();
			ProgramName = pkt.getBytesAsAsciiString(20);	// Read the 20-char program name.
			NumSteps = pkt.getByte();
			NumCycles = pkt.getByte();
		}
    }
}
