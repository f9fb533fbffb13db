/*
 * Flag enum for movement axes, where Both sets the horizontal and vertical bits.
 */
using System;

namespace CnControls
{
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 0x01,
		Vertical = 0x02,
		Both = Horizontal | Vertical
	}
}
