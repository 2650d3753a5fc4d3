/*
 * Adds an offset of 0, 2 or 3 for the options to a base of 0, 16, 8 or 20 for the wave. For
 * example, wave 3 with options 2 gives 23, and unlisted values add nothing.
 */
using AKompakt;

namespace Rendanex.Helpers
{
	public static class RotorWaveHelper
	{
		public static int GetRotorWave(int rotorWave, int rotorOptions)
		{
			int rotorIndex = 0;

			switch (rotorWave)
			{
				case 0:
					rotorIndex = 0;
					break;
				case 1:
					rotorIndex = 16;
					break;
				case 2:
					rotorIndex = 8;
					break;
				case 3:
					rotorIndex = 20;
					break;
			}

			switch (rotorOptions)
			{
				case 0:
					break;
				case 1:
					rotorIndex += 2;
					break;
				case 2:
					rotorIndex += 3;
					break;
			}

			return rotorIndex;
		}
	}
}
