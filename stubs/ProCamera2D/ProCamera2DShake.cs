// Stands in for ProCamera2D's camera shake effect: nothing renders here, so a shake is only counted.
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2DShake
	{
		static ProCamera2DShake instance;

		// A program restart starts counting again.
		static ProCamera2DShake() { UnityEngine.EnginePlayer.Resetting += () => instance = null; }

		public static ProCamera2DShake Instance
		{
			get { return instance ?? (instance = new ProCamera2DShake()); }
		}

		// Shakes asked for since the program started.
		public int ShakeCount { get; private set; }

		public void Shake() { ShakeCount++; }
	}
}
