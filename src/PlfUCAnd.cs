/*
 * Stores channel IDs, an API key and test and remote host names, exposing the stored values
 * through private read-only properties.
 */
using Norbeto;
using UnityEngine;

public class PlfUCAnd : MonoBehaviour
{
    private const string JavaClassName = "com.norbeto.chl.ChlUC";
    private const string TEST_URL = "sdk.test4.g.uc.cn";
    private const string REMOTE_URL = "sdk.g.uc.cn";

    public static PlfUCAnd self;
    /// <summary>
    /// Read through isDebug with inverted meaning: true yields 0 and false yields 1.
    /// </summary>
    public bool debugMode = false;
    public int m_cpId = 25286;
    public int m_gameId = 515103;
    public int m_serverid = 1981;
    public string m_apiKey = "YOUR_UC_API_KEY";

    /// <summary>
    /// 测试模式
    /// </summary>
    /// <value>The is debug.</value>
    public int isDebug { get { return this.debugMode ? 0 : 1; } }

	/// <summary>
	/// Each private property below returns its matching m_ field unchanged, so editing the field
	/// changes it.
	/// </summary>
	private int cpid
	{
		get { return m_cpId; }
	}

	private int GameID
	{
		get { return m_gameId; }
	}

	private int ServerID
	{
		get { return m_serverid; }
	}

	private string APIKEY
	{
		get { return m_apiKey; }
	}
}
