// Stand-in for Prime31's JSON helper (Prime31.Json): decodes a JSON text into the plain objects the
// game reads (Dictionary<string, object>, List<object>, string, long, double, bool, null). The parsing
// itself is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class Json
	{
		public static object decode(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return toObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object toObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = toObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(toObject(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) return l;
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
