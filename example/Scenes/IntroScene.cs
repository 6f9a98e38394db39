namespace Example
{
	public static class IntroScene
	{
		public static void Build() { throw new System.NotImplementedException("IntroScene"); }
	}
}
