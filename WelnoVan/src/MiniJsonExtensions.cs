/// <summary>
/// Extension methods that pass Hashtables and string dictionaries to MiniJSON for encoding and
/// decode JSON text with it. The decoders use `as`, so they return null when the decoded value is
/// not the requested collection type.
/// </summary>
public static class MiniJsonExtensions
{
	public static string toJson( this System.Collections.Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}


	public static string toJson( this System.Collections.Generic.Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}


	public static System.Collections.ArrayList arrayListFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as System.Collections.ArrayList;
	}


	public static System.Collections.Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as System.Collections.Hashtable;
	}
}
