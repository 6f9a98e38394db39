// Stand-in for the MiniJSON library: JSON text to and from Hashtable, ArrayList, string, double,
// bool and null, with the parsing and writing handed to System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	/// <summary>
	/// Hashtable for an object, ArrayList for an array, string, double, bool or null; null when
	/// the text is not JSON.
	/// </summary>
	public static object jsonDecode( string json )
	{
		if ( json == null )
			return null;
		try {
			using ( JsonDocument doc = JsonDocument.Parse( json.TrimStart( '\uFEFF' ) ) )
				return toObject( doc.RootElement );
		} catch ( JsonException ) {
			return null;
		}
	}


	public static string jsonEncode( object json )
	{
		MemoryStream stream = new MemoryStream();
		JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		using ( Utf8JsonWriter writer = new Utf8JsonWriter( stream, options ) )
			write( writer, json );
		return Encoding.UTF8.GetString( stream.ToArray() );
	}


	private static object toObject( JsonElement e )
	{
		switch ( e.ValueKind ) {
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach ( JsonProperty p in e.EnumerateObject() )
					table[p.Name] = toObject( p.Value );
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach ( JsonElement item in e.EnumerateArray() )
					list.Add( toObject( item ) );
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}


	private static void write( Utf8JsonWriter writer, object value )
	{
		if ( value == null ) {
			writer.WriteNullValue();
		} else if ( value is string s ) {
			writer.WriteStringValue( s );
		} else if ( value is bool b ) {
			writer.WriteBooleanValue( b );
		} else if ( value is IDictionary dict ) {
			writer.WriteStartObject();
			foreach ( DictionaryEntry entry in dict ) {
				writer.WritePropertyName( entry.Key.ToString() );
				write( writer, entry.Value );
			}
			writer.WriteEndObject();
		} else if ( value is IList list ) {
			writer.WriteStartArray();
			foreach ( object item in list )
				write( writer, item );
			writer.WriteEndArray();
		} else if ( value is float || value is double || value is decimal ) {
			// A float goes through its shortest text, so 0.1f is written 0.1.
			double d = value is float f ? double.Parse( f.ToString( "R", CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture ) : Convert.ToDouble( value );
			if ( double.IsFinite( d ) )
				writer.WriteNumberValue( d );
			else
				writer.WriteNullValue();
		} else if ( value is ulong u ) {
			writer.WriteNumberValue( u );
		} else if ( value is IConvertible && !( value is char ) && !( value is DateTime ) ) {
			// The other integral types (enums write their number).
			writer.WriteNumberValue( Convert.ToInt64( value ) );
		} else {
			writer.WriteStringValue( value.ToString() );
		}
	}
}
