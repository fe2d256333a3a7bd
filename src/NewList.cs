using System.Collections;

/// <summary>
/// The list that BIO2 decodes, also used for the battle's unit lists.
/// </summary>
public class NewList : ArrayList
{
	public void add(object o)
	{
		Add(o);
	}
}
