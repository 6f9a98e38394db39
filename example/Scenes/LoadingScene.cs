namespace Example
{
	public static class LoadingScene
	{
		public static void Build() { throw new System.NotImplementedException("LoadingScene"); }
	}
}
