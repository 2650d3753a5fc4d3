using AKompakt;

namespace Rendanex.Helpers
{
	public static class RotorWaveHelper
	{
		/// <summary>
		/// Adds an option offset to a base per wave, e.g. wave 3 with option 2 gives 20 + 3 = 23;
		/// unknown values add nothing.
		/// </summary>
		public static int GetRotorWave(int _rotorWave, int _rotorOptions)
		{
			int _secretID = 0;

			switch (_rotorWave)
			{
				case 0:
					_secretID = 0;
					break;
				case 1:
					_secretID = 16;
					break;
				case 2:
					_secretID = 8;
					break;
				case 3:
					_secretID = 20;
					break;
			}

			switch (_rotorOptions)
			{
				case 0:
					break;
				case 1:
					_secretID += 2;
					break;
				case 2:
					_secretID += 3;
					break;
			}

			return _secretID;
		}
	}
}
