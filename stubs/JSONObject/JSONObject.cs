// Stand-in for the JSONObject library: a parsed JSON value with its fields (GetField), its
// elements (list), its number (n) and its string (str); the parsing is handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	/// <summary>The elements of an array; for an object, its values in order; else empty.</summary>
	public List<JSONObject> list = new List<JSONObject>();
	/// <summary>The value of a number, else 0.</summary>
	public float n;
	/// <summary>The value of a string, else null.</summary>
	public string str;

	// The names of an object's fields, in the order of list.
	private List<string> keys;


	/// <summary>Text that is not JSON gives a value without fields or elements.</summary>
	public JSONObject( string text )
	{
		if ( text == null )
			return;
		try {
			using ( JsonDocument doc = JsonDocument.Parse( text.TrimStart( '\uFEFF' ) ) )
				read( doc.RootElement );
		} catch ( JsonException ) {
		}
	}


	private JSONObject( JsonElement e )
	{
		read( e );
	}


	/// <summary>The field of that name, or null when missing or when this is not an object.</summary>
	public JSONObject GetField( string name )
	{
		if ( keys == null )
			return null;
		int i = keys.IndexOf( name );
		return i < 0 ? null : list[i];
	}


	private void read( JsonElement e )
	{
		switch ( e.ValueKind ) {
			case JsonValueKind.Object:
				keys = new List<string>();
				foreach ( JsonProperty p in e.EnumerateObject() ) {
					keys.Add( p.Name );
					list.Add( new JSONObject( p.Value ) );
				}
				break;
			case JsonValueKind.Array:
				foreach ( JsonElement item in e.EnumerateArray() )
					list.Add( new JSONObject( item ) );
				break;
			case JsonValueKind.String:
				str = e.GetString();
				break;
			case JsonValueKind.Number:
				n = (float)e.GetDouble();
				break;
		}
	}
}
