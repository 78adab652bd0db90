namespace Revolt3.Car
{
	/// <summary>
	/// Who drives a car and what it can hold in a race.
	/// </summary>
	public static class CarInfo
	{
		public enum Control
		{
			LocalPlayer = 0,	// this device's input (UserControl)
			Player,				// another player's car, moved by MultiControl
			AI,					// driven by its CarController along the track path
		}

		/// <summary>
		/// The race items, named as the AI item-use table names them.
		/// </summary>
		public enum RaceItem
		{
			None = 0,
			Firework,
			Waterbomb,
			Star,
			PowerRocket,
			Shockwave,
			Electropulse,
			IceBullet,
			MagneticBomb,
			Butter,
			Shield,
			SuperBooster,
			Nitro,
			Max,
		}
	}
}
