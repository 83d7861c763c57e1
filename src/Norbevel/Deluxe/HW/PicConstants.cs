/*
 * Holds the numeric codes shared with the controller board: packet types, command codes, event
 * codes, link framing bytes, socket and program states, step flag bits, controller error codes and
 * size limits. Panel compares controller status against the state values and builds or matches
 * steps with the flag bits.
 */
namespace Norbevel.Deluxe.HW
{
	public class PicConstants
	{
		/// <summary>
		/// The packet type values are 0–3, one for each of command, response, event and debug.
		/// </summary>
		public const byte PKT_TYPE_COMMAND = 0;
		public const byte PKT_TYPE_RESPONSE = 1;
		public const byte PKT_TYPE_EVENT = 2;
		public const byte PKT_TYPE_DEBUG = 3;

		/// <summary>
		/// The command codes are not contiguous: values 7–9 are not defined between CMD_FLASH_ERASE
		/// and CMD_QUERY_SOCKET_STATUS.
		/// </summary>
		public const byte CMD_NOP = 0;
		public const byte CMD_IDENTIFY = 1;
		public const byte CMD_REBOOT = 2;
		public const byte CMD_RUN_APPLICATION = 3;
		public const byte CMD_CALCULATE_CRC = 4;
		public const byte CMD_FLASH_WRITE = 5;
		public const byte CMD_FLASH_ERASE = 6;
		public const byte CMD_QUERY_SOCKET_STATUS = 10;
		public const byte CMD_QUERY_PANEL_IDENTITY = 11;
		public const byte CMD_QUERY_PROGRAM_INFO = 12;
		public const byte CMD_QUERY_STEP_INFO = 13;
		public const byte CMD_RUN_STEP = 14;
		public const byte CMD_STOP_STEP = 15;
		public const byte CMD_STOP_ALL = 16;
		public const byte CMD_PAUSE_STEP = 17;
		public const byte CMD_RESUME_STEP = 18;
		public const byte CMD_QUERY_TREATMENTS_PERFORMED = 19;
		public const byte CMD_QUERY_ACCOUNT = 20;
		public const byte CMD_CHARGE_TREATMENT = 21;
		public const byte CMD_AUTHENTICATE_STAGE_1 = 22;
		public const byte CMD_AUTHENTICATE_STAGE_2 = 23;
		public const byte CMD_READ_ADC = 24;
		public const byte CMD_RECHARGE_ACCOUNT = 25;

		public const int EVENT_NOP = 0;
		public const int EVENT_REBOOT = 1;
		public const int EVENT_SOCKET_STATUS_CHANGE = 2;
		public const int EVENT_SHUTDOWN = 3;

		/// <summary>
		/// The framing bytes occupy 0xfc–0xff, the top four byte values.
		/// </summary>
		public const byte LINK_SOP = 0xfc;
		public const byte LINK_EOP = 0xfd;
		public const byte LINK_ESC = 0xfe;
		public const byte LINK_IDLE = 0xff;

		public const byte SOCKETSTATE_EMPTY = 0;
		public const byte SOCKETSTATE_ERROR = 1;
		public const byte SOCKETSTATE_PANEL_ATTACHED = 2;

		/// <summary>
		/// Panel.poll advances to the next step only on PROGRAMSTATE_IDLE.
		/// </summary>
		public const byte PROGRAMSTATE_IDLE = 0;
		public const byte PROGRAMSTATE_ERROR = 1;
		public const byte PROGRAMSTATE_RUNNING = 2;
		public const byte PROGRAMSTATE_PAUSED = 3;

		/// <summary>
		/// These are bit masks that can be combined in one step's flags. A value of 0, with no bit
		/// set, is treated by Panel as a pause step.
		/// </summary>
		public const byte STEPFLAG_IR = 0x01;
		public const byte STEPFLAG_RED = 0x02;
		public const byte STEPFLAG_BLUE = 0x04;
		public const byte STEPFLAG_CUSTOM_PROGRAM = 0x40;
		/// <summary>
		/// Panel.findCompatibleStep masks out this bit before comparing flags.
		/// </summary>
		public const byte STEPFLAG_SOCKET_1_ONLY = 0x80;

		public const byte PIC_ERR_NONE = 0;
		public const byte PIC_ERR_UNSUPPORTED_COMMAND = 1;
		public const byte PIC_ERR_INVALID_PARAMETER = 2;
		public const byte PIC_ERR_PANEL_NOT_ATTACHED = 3;
		public const byte PIC_ERR_SOCKET_PROBLEM = 4;
		public const byte PIC_ERR_CONTROLLER_PROBLEM = 5;
		public const byte PIC_ERR_INVALID_PROGRAM_STATE = 6;
		public const byte PIC_ERR_AUTHENTICATION_REQUIRED = 7;
		public const byte PIC_ERR_OPERATION_FAILED = 8;

		public const int MAX_PACKET_SIZE = 80;
		public const int NUM_SOCKETS = 3;
	}
}
