namespace Example
{
	public static class HomeScene
	{
		public static void Build() { throw new System.NotImplementedException("HomeScene"); }
	}
}
