using System.Collections;
using System.Text.RegularExpressions;

/// <summary>
/// String templates.
/// </summary>
public static class StrEx
{
	/// <summary>
	/// Replaces each ${name} in template with the text of values[name]; a name values lacks is
	/// left as written.
	/// </summary>
	public static string make(string template, Hashtable values)
	{
		return Regex.Replace(template, @"\$\{(\w+)\}", delegate (Match m)
		{
			string name = m.Groups[1].Value;
			return values.ContainsKey(name) ? MapEx.getString(values, name) : m.Value;
		});
	}
}
