/*
 * The identity a panel reports for its socket: type code, name and how many programs it holds.
 */
namespace Norbevel.Deluxe.HW
{
	public class PanelInfo
	{
		public byte SocketIndex { get; private set; }
		public byte PanelType { get; private set; }
		public string PanelName { get; private set; }
		public byte NumPrograms { get; private set; }

		public PanelInfo(ResponsePacket pkt)
		{
			SocketIndex = pkt.getByte();
			PanelType = pkt.getByte();
			PanelName = pkt.getBytesAsAsciiString(20);
			NumPrograms = pkt.getByte();
		}
	}
}
