/*
 * One response body read from the controller, with the framing and escapes already removed. The
 * header is the packet type, the command code it answers and a PIC_ERR code; the get methods then
 * read the payload in order, multi-byte values little-endian.
 */
using System;
using System.Text;

namespace Norbevel.Deluxe.HW
{
	public class ResponsePacket
	{
		private readonly byte[] _body;
		private int _pos = 3;

		public ResponsePacket(byte[] body)
		{
			if (body.Length < 3)
				throw new ApplicationException("Short response packet");
			_body = body;
		}

		public byte PacketType { get { return _body[0]; } }
		public byte Command { get { return _body[1]; } }
		public byte Error { get { return _body[2]; } }

		public byte getByte()
		{
			if (_pos >= _body.Length)
				throw new ApplicationException(string.Format("Response to command {0} is too short", Command));
			return _body[_pos++];
		}

		public ushort getUShort()
		{
			return (ushort)(getByte() | (getByte() << 8));
		}

		public uint getUInt()
		{
			return (uint)(getUShort() | (getUShort() << 16));
		}

		/// <summary>
		/// Reads a fixed-width ASCII field; the name ends at the first NUL and trailing spaces go.
		/// </summary>
		public string getBytesAsAsciiString(int length)
		{
			byte[] field = new byte[length];
			for (int i = 0; i < length; i++)
				field[i] = getByte();
			string text = Encoding.ASCII.GetString(field);
			int end = text.IndexOf('\0');
			return (end < 0 ? text : text.Substring(0, end)).TrimEnd();
		}
	}
}
