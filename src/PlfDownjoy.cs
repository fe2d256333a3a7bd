/*
 * Component holding merchant, app, sequence and key settings, with a Java class name constant.
 */
using Norbeto;
using UnityEngine;

/// <summary>
/// Plf downjoy.
/// </summary>
public class PlfDownjoy : MonoBehaviour
{
    private const string jcName = "com.norbeto.chl.ChlDownjoy";

    public static PlfDownjoy self;
    public string merchantId = "YOUR_MERCHANT_ID";             // 必需项：支付时所需的商户代码
    public string appId = "YOUR_APP_ID";                       // 必需项：用于支付的代码，唯一标识应用程序
    public string serverSeqNum = "1";                          // 必需项：应用程序自身的唯一标识
    public string appKey = "YOUR_APP_KEY";                     // 必需项: 调用sdk功能时所需的密钥

    /// <summary>
    /// Sets the static self on every construction, so it points to the most recently constructed
    /// instance.
    /// </summary>
    public PlfDownjoy()
        : base()
    {
        PlfDownjoy.self = this;
    }
}
