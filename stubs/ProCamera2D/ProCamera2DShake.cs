// Stands in for ProCamera2D's camera shake effect: nothing renders here, so a shake is only printed.
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2DShake
	{
		public static ProCamera2DShake Instance { get; } = new ProCamera2DShake();

		public void Shake() { System.Console.WriteLine("[ProCamera2D] shake"); }
	}
}
