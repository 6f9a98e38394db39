namespace Example
{
	public static class BallSelectionScene
	{
		public static void Build() { throw new System.NotImplementedException("BallSelectionScene"); }
	}
}
