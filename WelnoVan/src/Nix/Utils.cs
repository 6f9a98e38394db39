namespace Nix.Maths
{
	public static class Utils
	{
		/// <summary>
		/// Where value stands between min and max, in percent: 0 at min, 100 at max.
		/// </summary>
		public static float getPercent( float max, float value, float min )
		{
			return ( value - min ) / ( max - min ) * 100f;
		}
	}
}

