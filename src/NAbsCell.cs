using UnityEngine;

/// <summary>
/// Base of the list cells that NAbsPanel.resetList and appendList fill. A cell takes NGUI's touch
/// messages (OnClick, OnPress, ...) on its own object, as the panels do.
/// </summary>
public abstract class NAbsCell : UIEventListener
{
}
