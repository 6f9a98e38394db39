namespace Example
{
	public static class DialogDemoScene
	{
		public static void Build() { throw new System.NotImplementedException("DialogDemoScene"); }
	}
}
