/// <summary>
/// Gathers string identifiers as named constants so callers compare against a name rather than a
/// literal; the class has no fields, instances or behavior, and every value is distinct. Because
/// each member is const, its value is copied into calling code at compile time, so changing one
/// means rebuilding that code. Comparisons with == are case-sensitive, which matters for the
/// mixed-case iosDebug.
/// </summary>
public class ChlType
{
    public const string NONE = "none";

    public const string DEMO = "demo";

    public const string IOSDEBUG = "iosDebug";

    public const string APPSTORE = "appstore";

    public const string PP = "25pp";

    public const string MI = "mi";

    public const string IOSGAT = "iosgat"; 

	public const string MUMAYI = "mumayi";

    public const string GOOGLEPLAY = "gplay";

    public const string QH360 = "qh360";

	public const string DOWNJOY = "downjoy";

    public const string WDJ = "wdj";

    public const string ND91AND = "nd91and";

    public const string ND91IOS = "nd91ios";

	public const string UC = "uc";
	
	public const string CM = "cm";
	
	public const string QQ = "qq";

    public const string WELRATRO = "welratro";
    public const string FAMVIOS = "famvios";

    public const string TY = "ty";
    public const string TYKJ = "tykj";

    public const string HE = "he";
    public const string WO = "wo";

	public const string TAMTAY = "tamtay";
	public const string TAMTAYIOS = "tamtayios";

	public const string APPVNIOS = "appvnios";
	public const string APPVNAND = "appvnand";
	public const string APPVNITUNES = "appvnitunes";
}
