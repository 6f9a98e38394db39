using System.Collections.Generic;
using System.Text.Json;

namespace Nix.Text.Json
{
	/// <summary>
	/// Reads JSON text into plain objects: Dictionary&lt;string, object&gt; for an object,
	/// List&lt;object&gt; for an array, string, long for an integral number, double for another
	/// number, bool or null.
	/// </summary>
	public static class MagmaJson
	{
		/// <summary>Null when the text is null or is not JSON.</summary>
		public static object Deserialize( string json )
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


		private static object toObject( JsonElement e )
		{
			switch ( e.ValueKind ) {
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach ( JsonProperty p in e.EnumerateObject() )
						dict[p.Name] = toObject( p.Value );
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach ( JsonElement item in e.EnumerateArray() )
						list.Add( toObject( item ) );
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if ( e.TryGetInt64( out l ) )
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
