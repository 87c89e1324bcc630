// Stand-in for the Control Freak 2 touch-input plug-in: the left stick's axes, held by the host or a test.
namespace ControlFreak2
{
	public static class CF2Input
	{
		static float horizontal, vertical;
		public static bool anyKey { get; private set; }

		/// <summary>Holds the left stick at (x, y); (0, 0) lets go.</summary>
		public static void HoldStick (float x, float y)
		{
			horizontal = x;
			vertical = y;
			anyKey = x != 0 || y != 0;
		}

		public static float GetAxis (string axisName) { return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0; }
	}

	public class InputRig
	{
		public class Touch { }
	}
}
