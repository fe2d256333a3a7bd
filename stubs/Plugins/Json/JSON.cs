// Stands in for the JSON parser plug-in (the global class JSON), handed on to System.Text.Json.
using System.Collections;
using System.Text.Json;

/// <summary>
/// Reads and writes JSON text. Objects decode to Hashtable, arrays to ArrayList, numbers to
/// double, and strings, true, false and null as themselves; text that isn't JSON decodes to null.
/// </summary>
public static class JSON
{
	public static object JsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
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

	/// <summary>
	/// Writes a Hashtable, list, string, number, bool or null (nested as deep as need be).
	/// </summary>
	public static string JsonEncode(object obj)
	{
		return JsonSerializer.Serialize(obj);
	}

	private static object toObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					table[p.Name] = toObject(p.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(toObject(item));
				}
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
}
