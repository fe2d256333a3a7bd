using System.Text;

/// <summary>
/// Fluent string concatenation: PStr.begin().a(x).a(y)...end(). Each begin() gives a new builder,
/// so a chain may call code that builds its own chain.
/// </summary>
public class PStr
{
	StringBuilder sb = new StringBuilder();

	public static PStr begin()
	{
		return new PStr();
	}

	/// <summary>
	/// Appends o's text; null appends nothing.
	/// </summary>
	public PStr a(object o)
	{
		sb.Append(o);
		return this;
	}

	public string end()
	{
		return sb.ToString();
	}
}
