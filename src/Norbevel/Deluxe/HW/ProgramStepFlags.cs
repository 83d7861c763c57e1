/*
 * Names for the step flag bits of PicConstants, as ProgramStep and TreatmentProgram test them.
 */
namespace Norbevel.Deluxe.HW
{
	public enum ProgramStepFlags : byte
	{
		PAUSE = 0,
		LED_IR = PicConstants.STEPFLAG_IR,
		LED_RED = PicConstants.STEPFLAG_RED,
		LED_BLUE = PicConstants.STEPFLAG_BLUE,
		CUSTOMIZABLE = PicConstants.STEPFLAG_CUSTOM_PROGRAM,
		SOCKET_1_ONLY = PicConstants.STEPFLAG_SOCKET_1_ONLY,
	}
}
