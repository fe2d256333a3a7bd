// Stands in for NGUI 2.x's widgets (UIWidget, UILabel, UISprite, UISpriteAnimation) and UIFont. They
// hold their state; nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	Material mMaterial;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>
	/// The material the widget draws with, made on first use.
	/// </summary>
	public Material material
	{
		get
		{
			if (mMaterial == null)
			{
				mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			}
			return mMaterial;
		}
	}

	/// <summary>
	/// The widget's size in units of its transform scale: 1 x 1 unless the widget measures itself.
	/// </summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>
	/// Sizes the widget to its art's size in pixels. There is no art here, so the size stays.
	/// </summary>
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	readonly UIFont mFont = new UIFont();
	[SerializeField] bool mEncoding = true;
	[SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;

	/// <summary>
	/// The label's text; null clears it.
	/// </summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public UIFont font
	{
		get { return mFont; }
	}

	/// <summary>
	/// Whether colour tags such as [ff0000]...[-] in the text are read as colours.
	/// </summary>
	public bool supportEncoding
	{
		get { return mEncoding; }
	}

	public UIFont.SymbolStyle symbolStyle
	{
		get { return mSymbols; }
	}

	/// <summary>
	/// The text as printed. Labels here don't wrap, so it is the text.
	/// </summary>
	public string processedText
	{
		get { return mText; }
	}

	/// <summary>
	/// The printed size in units of the font size (the label's transform scale).
	/// </summary>
	public override Vector2 relativeSize
	{
		get { return mFont.CalculatePrintedSize(processedText, mEncoding, mSymbols); }
	}
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	[SerializeField] float mFill = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>
	/// How much of the sprite shows, from 0 to 1.
	/// </summary>
	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	/// <summary>
	/// Starts the animation again from its first frame. There is no atlas here to take frames from,
	/// so there is no frame to go back to.
	/// </summary>
	public void Reset()
	{
	}
}

/// <summary>
/// A font without glyphs: a narrow character prints half the font size wide, a wide (CJK) one the
/// full size, and each line is the font size tall.
/// </summary>
public class UIFont
{
	public enum SymbolStyle
	{
		Uncolored,
	}

	static readonly Regex colorTag = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");

	/// <summary>
	/// The size the text prints at, in units of the font size: the widest line across, one unit a
	/// line down. With encoding, colour tags take no room. There are no symbol sprites here, so the
	/// symbol style changes nothing.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (encoding)
		{
			text = colorTag.Replace(text, string.Empty);
		}
		string[] lines = text.Split('\n');
		float width = 0f;
		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char c in line)
			{
				w += c < '\u2e80' ? 0.5f : 1f;
			}
			width = Mathf.Max(width, w);
		}
		return new Vector2(width, lines.Length);
	}
}
