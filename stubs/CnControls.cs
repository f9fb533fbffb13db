// Replacement for the CnControls asset (written here from the game's calls, not its code): the on-screen stick.
// Its deflection arrives as the engine stand-in's input axis of the same name.
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) { return Input.Axis(axisName); }
	}

	/// <summary>The stick's component; the player disables it when it dies.</summary>
	public class SimpleJoystick : MonoBehaviour { }
}
