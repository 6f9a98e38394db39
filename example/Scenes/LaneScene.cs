namespace Example
{
	public static class LaneScene
	{
		public static void Build() { throw new System.NotImplementedException("LaneScene"); }
	}
}
