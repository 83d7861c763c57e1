/*
 * Talks to the PIC controller board over the serial port that DeluxeConfig's PORT setting names.
 * A packet is LINK_SOP, the body, LINK_EOP; any body byte in the framing range 0xfc-0xff is sent
 * as LINK_ESC followed by the byte xor 0x20. A command body is PKT_TYPE_COMMAND, the command code
 * and its parameters; the board answers with PKT_TYPE_RESPONSE, the same code, a PIC_ERR code and
 * the reply fields. Event and debug packets that arrive in between are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Norbevel.Deluxe.UI;

namespace Norbevel.Deluxe.HW
{
	public class PicController
	{
		/// <summary>
		/// What a socket last reported: whether a panel is attached, the program state and the
		/// seconds left on the running step.
		/// </summary>
		public class SocketStatus
		{
			public byte SocketState;
			public byte ProgramState;
			public ushort SecondsRemaining;
		}

		public class Identity
		{
			public string Signature;
			public byte MajorVersion;
			public byte MinorVersion;
			public uint SerialNumber;
		}

		/// <summary>
		/// The arm currents, read by the board in milliamps.
		/// </summary>
		public class SensorData
		{
			private readonly ushort[] _armMilliamps;

			public SensorData(ushort[] armMilliamps)
			{
				_armMilliamps = armMilliamps;
			}

			public double getArmAmps(int arm)
			{
				return _armMilliamps[arm] / 1000.0;
			}
		}

		private readonly SerialPort _port;
		private readonly object _lock = new object();
		private readonly SocketStatus[] _status = new SocketStatus[PicConstants.NUM_SOCKETS];
		private Identity _identity;

		public SensorData LatestSensorData { get; private set; }

		public PicController() : this(DeluxeConfig.GetConfigValue(DeluxeConfig.Settings.PORT))
		{
		}

		public PicController(string portName)
		{
			_port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
			_port.ReadTimeout = 2000;
			_port.Open();
			_port.DiscardInBuffer();
			LatestSensorData = new SensorData(new ushort[PicConstants.NUM_SOCKETS]);
			refreshSocketStatus();
		}

		public Identity FirmwareIdentity
		{
			get
			{
				if (_identity == null)
				{
					var pkt = command(PicConstants.CMD_IDENTIFY);
					_identity = new Identity();
					_identity.Signature = pkt.getBytesAsAsciiString(20);
					_identity.MajorVersion = pkt.getByte();
					_identity.MinorVersion = pkt.getByte();
					_identity.SerialNumber = pkt.getUInt();
				}
				return _identity;
			}
		}

		public PanelInfo queryPanelInfo(byte socket_index)
		{
			return new PanelInfo(command(PicConstants.CMD_QUERY_PANEL_IDENTITY, socket_index));
		}

		public ProgramInfo queryProgramInfo(byte socket_index, byte program_index)
		{
			return new ProgramInfo(command(PicConstants.CMD_QUERY_PROGRAM_INFO, socket_index, program_index));
		}

		public ProgramStep queryStepInfo(byte socket_index, byte program_index, byte step_index)
		{
			return new ProgramStep(command(PicConstants.CMD_QUERY_STEP_INFO, socket_index, program_index, step_index));
		}

		public void startStep(byte socket_index, byte program_index, byte step_index, byte power_percent,
			ushort frequency_hz, ushort seconds, byte flags)
		{
			command(PicConstants.CMD_RUN_STEP, socket_index, program_index, step_index, power_percent,
				(byte)frequency_hz, (byte)(frequency_hz >> 8), (byte)seconds, (byte)(seconds >> 8), flags);
		}

		public void stopStep(byte socket_index)
		{
			command(PicConstants.CMD_STOP_STEP, socket_index);
		}

		public void pauseStep(byte socket_index)
		{
			command(PicConstants.CMD_PAUSE_STEP, socket_index);
		}

		public void resumeStep(byte socket_index)
		{
			command(PicConstants.CMD_RESUME_STEP, socket_index);
		}

		/// <summary>
		/// Reads one socket's status into the cache that getSocketStatus returns.
		/// </summary>
		public void refreshSocketStatus(byte socket_index)
		{
			var pkt = command(PicConstants.CMD_QUERY_SOCKET_STATUS, socket_index);
			var status = new SocketStatus();
			status.SocketState = pkt.getByte();
			status.ProgramState = pkt.getByte();
			status.SecondsRemaining = pkt.getUShort();
			_status[socket_index] = status;
		}

		/// <summary>
		/// Refreshes every socket and the arm currents.
		/// </summary>
		public void refreshSocketStatus()
		{
			for (byte i = 0; i < PicConstants.NUM_SOCKETS; i++)
				refreshSocketStatus(i);
			var pkt = command(PicConstants.CMD_READ_ADC);
			var amps = new ushort[PicConstants.NUM_SOCKETS];
			for (int i = 0; i < amps.Length; i++)
				amps[i] = pkt.getUShort();
			LatestSensorData = new SensorData(amps);
		}

		/// <summary>
		/// Asks the board afresh, so a poll sees a step that ended since the last call.
		/// </summary>
		public SocketStatus getSocketStatus(byte socket_index)
		{
			refreshSocketStatus(socket_index);
			return _status[socket_index];
		}

		private ResponsePacket command(byte code, params byte[] parameters)
		{
			var body = new List<byte>();
			body.Add(PicConstants.PKT_TYPE_COMMAND);
			body.Add(code);
			body.AddRange(parameters);
			lock (_lock)
			{
				byte[] frame = Frame(body.ToArray());
				_port.Write(frame, 0, frame.Length);
				while (true)
				{
					var pkt = new ResponsePacket(readBody());
					if (pkt.PacketType != PicConstants.PKT_TYPE_RESPONSE || pkt.Command != code)
						continue;
					if (pkt.Error != PicConstants.PIC_ERR_NONE)
						throw new ApplicationException(string.Format("Controller error {0} on command {1}", pkt.Error, code));
					return pkt;
				}
			}
		}

		public static byte[] Frame(byte[] body)
		{
			var frame = new List<byte>();
			frame.Add(PicConstants.LINK_SOP);
			foreach (byte b in body)
			{
				if (b >= PicConstants.LINK_SOP)
				{
					frame.Add(PicConstants.LINK_ESC);
					frame.Add((byte)(b ^ 0x20));
				}
				else
					frame.Add(b);
			}
			frame.Add(PicConstants.LINK_EOP);
			return frame.ToArray();
		}

		/// <summary>
		/// Waits for LINK_SOP, then collects and unescapes bytes up to LINK_EOP. A new LINK_SOP
		/// restarts the packet; LINK_IDLE fill bytes are dropped.
		/// </summary>
		private byte[] readBody()
		{
			var body = new List<byte>();
			bool started = false, escaped = false;
			while (true)
			{
				byte b = (byte)_port.ReadByte();
				if (b == PicConstants.LINK_SOP)
				{
					body.Clear();
					started = true;
					escaped = false;
				}
				else if (!started || b == PicConstants.LINK_IDLE)
					continue;
				else if (b == PicConstants.LINK_EOP)
					return body.ToArray();
				else if (b == PicConstants.LINK_ESC)
					escaped = true;
				else
				{
					body.Add(escaped ? (byte)(b ^ 0x20) : b);
					escaped = false;
				}
				if (body.Count > PicConstants.MAX_PACKET_SIZE)
					started = false;
			}
		}
	}
}
