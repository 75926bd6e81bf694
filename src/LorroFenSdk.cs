/*
 * Maps each SDK request onto a Java method, called on the current Android activity object that
 * Init fetches. The two CallMethod overloads do all the bridging. They do nothing when
 * LorroFenSdkManager.ENABLE is false, off Android, or when Init found no activity; in those cases
 * the typed overload returns default(T), so queries read as false or 0 in the editor. The
 * constants supply anchors, page tags, switch names and event IDs that pass through as plain
 * strings and ints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LorroFenSdk : ILorroFenSdk
{
    //广告位置，上方
    public const int TOP = 48;
    //广告位置，下方
    public const int BOTTOM = 80;

    //广告场景类型
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_EXIT = "exit";
    public const string PAGE_LEVEL = "level";
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_LOADING = "loading";
    public const string PAGE_OVERSEA = "oversea";
    public const string PAGE_END = "end";
    public const string PAGE_FREE = "free";
    public const string PAGE_SWITCHIN = "switchin";
    public const string PAGE_PAY = "pay";
    public const string PAGE_SPLASH = "splash";
    public const string PAGE_REPAIR = "repair";
    public const string PAGE_LACKCOIN = "lackcoin";

    //广告类型
    public const int AdType_NONE = 0;
    public const int AdType_SPLASH = 1;
    /// <summary>
    /// HideBanner passes this value to the Java CloseAd method.
    /// </summary>
    public const int AdType_BANNER = 2;
    public const int AdType_INTERSTITIAL = 3;
    public const int AdType_NATIVE = 4;
    public const int AdType_VIDEO = 5;
    

    /// <summary>
    /// Numeric ad event states, ordered from request (1) to finish (7).
    /// </summary>
    public const int AD_REQUEST = 1;
    public const int AD_ERROR = 2;
    public const int AD_READY = 3;
    public const int AD_SHOW = 4;
    public const int AD_CLOSE = 5;
    public const int AD_CLICK = 6;
    public const int AD_FINISH = 7;

    //开关类型：显示登陆
    public const string SWICHTYPE_SHOW_LOGIN = "showLogin";
    //开关类型：IOS 内购   
    public const string SWICHTYPE_SHOW_GET = "showBuy";
    //开关类型：提审模式入口（也就是游戏推荐入口显示开关）
    public const string SWICHTYPE_SHOW_ENTRANCE = "showMarket";
    //全局开关调用插页
    public const string SWICHTYPE_INVOKE_INTERSTITIAL = "invokeInterstitial";
    //开关类型：客服
    public const string SWICHTYPE_KEFU = "kefu";
    //开关类型：是否去除广告
    public const string SWICHTYPE_REMOVEAD = "removead";
    //开关类型：是否显示微信按钮
    public const string SWICHTYPE_WECHAT = "wechat";
    //开关类型：支付估值：对于没有支付过的用户不开启支付
    public const string SWITCHTYPE_PAY = "pay_estimate";
    //开关类型：fyber激励视频
    public const string SWITCHTYPE_INCENTIVE_AD = "incentive_ad";




    //微信公众号
    public const string WE_CHAT_URL = "http://jump.example/WeChat/?k=YOUR_WECHAT_KEY&i=556";
    //QQ客服号
    public const string QQ_SERVICE = "10000001";
    //客服电话 显示的号码
    public const string PHONE_NUMBER_SHOW = "0000-00000000";
    //客服电话 号码 分两组是码注意区分
    public const string PHONE_NUMBER_SERVICE = "000000000000";
    //客服邮箱
    public const string EMAIL = "service@mail.example";

    //事件统计
    public const string EVENTID_LOGINNUM = "LoginNum";
    public const string EVENTID_RANKNUM = "RankNum";

    public const string EVENTID_CONTROL_WHEEL = "control_wheel";//摇杆操控
    public const string EVENTID_CONTROL_SLIDE = "control_slide"; //滑动操控
    public const string EVENTID_CONTROL_DIRECTION = "control_direction"; //方向键操控
    public const string EVENTID_CONTROL_GYROSCOPE = "control_gyroscope"; //陀螺仪操控

    public const string NOT_LORROFEN_METHOD = "NotLorrofenMethod";

    //android控制类通过反射拿到的java对象
    protected AndroidJavaObject _aJavaObject;

    /// <summary>
    /// Separate from the static LorroFenSdkManager.ENABLE; CallMethod checks only the static flag.
    /// </summary>
    public bool enable { get; set; }
    

    /// <summary>
    /// Fire-and-forget bridge: the C# values are boxed as Java arguments, so the activity must
    /// declare a method with this name and matching parameter types.
    /// </summary>
    public void CallMethod(string name, params object[] args)
    {
        if (!LorroFenSdkManager.ENABLE)
            return;

        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
                return;
            }

            // A call with no arguments goes through the name-only overload.
            if (args.Length == 0)
            {                    
                _aJavaObject.Call(name);
            }
            else
            {                    
                _aJavaObject.Call(name, args);
            }
            Debug.Log("Call java method : " + name + " , args : " + args);
        }
    }

    /// <summary>
    /// Typed bridge for queries; whenever the call is skipped it returns default(T), which is false
    /// for bool and 0 for int, so callers cannot tell "no" from "not available".
    /// </summary>
    public T CallMethod<T>(string name, params object[] args)
    {
        if (!LorroFenSdkManager.ENABLE)
            return default(T);

        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
                return default(T);
            }
            Debug.Log("Call java method : " + name + " , args : " + args);
            return _aJavaObject.Call<T>(name, args);
        }
        return default(T);
    }


    /// <summary>
    /// Must run before any CallMethod on Android, and LorroFenSdkManager.Init calls it right after
    /// construction. It reads UnityPlayer.currentActivity, so every Java method named in this class
    /// is called on that activity object.
    /// </summary>
    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _aJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");

            if (_aJavaObject == null)
                Debug.LogError("Can not fetch the android java object");
        }
    }

    #region Ads
    //手动补一次支付统计
    public void CheckPay()
    {
        CallMethod("CheckPay");
    }

    //关闭广告
    public void CloseAd(int adType)
    {
        CallMethod("CloseAd", adType);
    }

    public void CloseAllAd()
    {
        CallMethod("CloseAllAd");
    }

    //支付回调
    public void Pay(string productID, string productName, string productDesc, int price)
    {
        CallMethod("Pay", productID, productName, productDesc, price);
    }

    //兑换码
    public void UseRedemptionCode(string redeemCode)//兑换回调
    {
        CallMethod("UseRedemptionCode", redeemCode);
    }


    public void ShowInterstitial()
    {
        CallMethod("ShowInterstitial");
    }

    //试试修改了接口增加了一个参数
    public void ShowInterstitial(string pageType, bool state)
    {
        // This is the overload LorroFenSdkManager uses; the state flag is forwarded unchanged to
        // Java.
        CallMethod("ShowInterstitial", pageType,state);
    }

    /// <summary>
    /// Virtual so a subclass can change banner handling; anchor takes TOP or BOTTOM.
    /// </summary>
    public virtual void ShowBanner(int anchor, string pageType)
    {
        CallMethod("ShowBanner", anchor, pageType);
    }

    //隐藏横幅
    public void HideBanner()
    {
        // Hiding a banner is the same call as CloseAd(AdType_BANNER), that is CloseAd with 2.
        CallMethod("CloseAd", AdType_BANNER);
    }

    //拥有这个广告类型
    public bool HasBanner(string pageType)
    {
        return CallMethod<bool>("HasBanner");
    }



   

    //播放视频
    public void ShowVideo(string pageType, bool state)
    {
        CallMethod("ShowVideo", pageType, state);
    }

    //判断视视频类型
    public bool HasVideo(string pageType)
    {
        return CallMethod<bool>("HasVideo", pageType);
    }
   
    //更多
    public void ShowMore(string pageType)
    {
        CallMethod("ShowMore", pageType);
    }

    //是否有更多
    public bool HasMore(string pageType)
    {
        return CallMethod<bool>("HasMore", pageType);
    }

    //测试环境
    public bool IsTestEnv()
    {
        return CallMethod<bool>("IsTestEnv");
    }

    //原生
    public void ShowNative(float width, float height, float x, float y, string pageType)
    {
        CallMethod("ShowNative", width, height, x, y, pageType);
    }

    //是否有原生
    public bool HasNative(string pageType)
    {
        return CallMethod<bool>("HasNative");
    }

    //隐藏原生
    public void HideNative()
    {
        CallMethod("HideNative");
    }

    //插屏礼包
    public bool HasInterstitialGift(string pageType)
    {
        return CallMethod<bool>("HasInterstitialGift", pageType);
    }

    //插屏
    public bool HasInterstitial(string pageType)
    {
        return CallMethod<bool>("HasInterstitial", pageType);
    }

    //展示退出
    public void ShowExit()
    {
        CallMethod("ShowExit");
    }

    public void ShowExit(bool state)
    {
        // Uses the same Java name as the parameterless ShowExit, so the single boolean argument
        // tells the two apart.
        CallMethod("ShowExit", state);
    }

    //是否市场入口
    public bool CanShowMarket()
    {
        return CallMethod<bool>("CanShowMarket");
    }

    //跳转市场
    public void GotoMarket()
    {
        // The result comes back later through LorroFenSdkCallback.GotoMarketCallback, not as a
        // return value.
        CallMethod("GotoMarket");
    }

    public void SetNotificationText(string title, string longTimePass, string oneDayPass)
    {
    }

    public void SetLevel(int level)
    {
    }

    //关卡开始
    public void StartLevel(string level)
    {
        CallMethod("StartLevel", level);
    }

    //关卡失败
    public void FailLevel(string level)
    {
        CallMethod("FailLevel", level);
    }

    //关卡结束
    public void FinishLevel(string level)
    {
        CallMethod("FinishLevel", level);
    }

    //设置玩家等级
    public void OnPlayerLevel(int level)
    {
        CallMethod("OnPlayerLevel", level);
    }

    public void OnEvent(string eventId)
    {
        CallMethod("OnEvent", eventId);
    }

    public void OnEvent(string eventId, Dictionary<string, string> dic)
    {
        // The dictionary is converted to a java.util.HashMap first, since a C# Dictionary cannot
        // cross the bridge as an argument.
        CallMethod("OnEvent", eventId, ToJavaHashMap(dic));
    }

    public void OnEventValue(string eventId, Dictionary<string, string> dic, int value)
    {
        // Calls the same Java OnEvent with a third int argument, so Java tells it apart from the
        // two-argument form by argument count.
        CallMethod("OnEvent", eventId, ToJavaHashMap(dic), value);
    }

    /// <summary>
    /// Builds a Java HashMap with one String-to-String entry per dictionary pair; an empty
    /// dictionary yields an empty map.
    /// </summary>
    private static AndroidJavaObject ToJavaHashMap(Dictionary<string, string> dic)
    {
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        // The put method ID is looked up once and reused for every entry.
        IntPtr methodId = AndroidJNIHelper.GetMethodID(map.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
        // One argument array is reused, and its two slots are overwritten for each pair before the
        // call.
        object[] args = new object[2];
        foreach (var kv in dic)
        {
            // Keys and values become Java String objects. Disposing the C# wrappers after put
            // leaves the entries intact, because the map holds its own references.
            using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kv.Key))
            {
                using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kv.Value))
                {
                    args[0] = k;
                    args[1] = v;
                    AndroidJNI.CallObjectMethod(map.GetRawObject(),
                           methodId, AndroidJNIHelper.CreateJNIArgArray(args));
                }
            }
        }
        return map;
    }

    //判断开关
    public bool CanShowSwich(string swichType)
    {
        // Switch names are the SWICHTYPE_ and SWITCHTYPE_ constants above; off Android every
        // switch reads false.
        return CallMethod<bool>("CanShowSwich", swichType);
    }

    //展示广告提示
    public bool ShowAdTip()
    {
        return CallMethod<bool>("ShowAdTip");
    }

    //调用电话
    public void CallPhone(string number)
    {
        CallMethod("CallPhone", number);
    }

    //为装邮箱
    public void OpenEmail()
    {
        CallMethod("OpenEmail");
    }

    //打开QQ
    public bool SkipQQ(string number)
    {
        return CallMethod<bool>("SkipQQ", number);
    }

    //包含广告
    public bool IncludeAd()
    {
        return CallMethod<bool>("IncludeAd");
    }

    /// <summary>
    /// 展示吐司
    /// </summary>
    /// <param name="toast"></param>
    public void ShowToast(string toast)
    {
        // The Java method name differs from the C# method name.
        CallMethod("UnityShowToast", toast);
    }


    /// <summary>
    /// 获取屏幕ppi
    /// </summary>
    /// <returns></returns>
    public int GetPpi()
    {
        // Returns 0 whenever the call is skipped.
        return CallMethod<int>("GetPpi");
    }
    #endregion
}
