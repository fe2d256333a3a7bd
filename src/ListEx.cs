using System.Collections;

/// <summary>
/// Builds an ArrayList in one expression (static field initialisers): builder().Add(x)...ToList().
/// </summary>
public static class ListEx
{
	public class Builder
	{
		ArrayList list = new ArrayList();

		public Builder Add(object val)
		{
			list.Add(val);
			return this;
		}

		public ArrayList ToList()
		{
			return list;
		}
	}

	public static Builder builder()
	{
		return new Builder();
	}
}
