namespace WorkAround.IO
{
	/// <summary>
	/// Whole-file text reading and writing for the on-disk caches.
	/// </summary>
	public static class File
	{
		/// <summary>The file's text, or null where the file cannot be read.</summary>
		public static string ReadAllText( string path )
		{
			try {
				return System.IO.File.ReadAllText( path );
			} catch ( System.Exception ) {
				return null;
			}
		}


		/// <summary>Creates or replaces the file with the text.</summary>
		public static void WriteAllText( string path, string text )
		{
			System.IO.File.WriteAllText( path, text );
		}
	}
}
