using System;
using UnityEngine;

/// <summary>
/// U3dSdk
/// </summary>
public class LorroFenAdManager : MonoBehaviour
{
	#region Signal
	/// <summary>
	/// Created lazily on first access instead of from a scene object.
	/// </summary>
	static LorroFenAdManager _instance;

	/// <summary>
	/// 加锁同步
	/// </summary>
	private static readonly object _lock = new object();

	/// <summary>
	/// 切到后台
	/// </summary>
	private static bool wentToBackground = false;

	/// <summary>
	/// Instance
	/// </summary>
	public static LorroFenAdManager Instance
	{
		get
		{
			// The null check is done only once, outside the lock, so two threads could each create
			// a GameObject; in practice access comes from the Unity main thread.
			if (_instance == null)
			{
				lock (_lock)
				{
					// AddComponent runs Awake on this new object, but it lives on a fresh
					// GameObject marked DontDestroyOnLoad, so it survives scene changes.
					GameObject go = new GameObject("(SingleTon)LorroFenAdManager");
					_instance = go.AddComponent<LorroFenAdManager>();
					DontDestroyOnLoad(go);
				}
			}
			return _instance;
		}
	}
	#endregion

	#region 返回时判断
	/// <summary>
	/// 返回应用重新获取焦点的时候回调
	/// </summary>
	/// <param name="focus"></param>
	public void OnApplicationFocus(bool focus)
	{
		// Losing focus marks that the app went to the background.
		if (!focus)
		{
			wentToBackground = true;
		}

		// On the next regain of focus, one "switchin" interstitial is requested and the flag is
		// cleared, so repeated focus events without a loss in between request nothing.
		if (wentToBackground == true && focus == true)
		{
			ShowInterstitial(LorroFenSdk.PAGE_SWITCHIN);
			wentToBackground = false;
		}
	}
	#endregion

	#region 广告接口
	/// <summary>
	/// 显示横幅：参数1：位置 参数2 显示类型
	/// </summary>
	/// <param name="anchor"></param>
	/// <param name="pageType"></param>
	public void ShowBanner(int anchor, string pageType)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.ShowBanner(anchor, pageType);
	}

	/// <summary>
	/// 是否有插屏
	/// </summary>
	/// <param name="pageTypes"></param>
	/// <returns></returns>
	public bool HasInterstitial(string pageTypes)
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.HasInterstitial(pageTypes);
	}

	/// <summary>
	/// 展示插屏
	/// </summary>
	/// <param name="pageTypes"></param>
	public void ShowInterstitial(string pageTypes, bool state = false, Action<int> onFinish = null)
	{
		// Goes through the SDK manager, not the SDK object directly, so onFinish is stored; a
		// later call with a null onFinish clears the earlier callback.
		LorroFenSdkManager.Instance.ShowInterstitial(pageTypes, state, onFinish);
	}

	/// <summary>
	/// 支付接口
	/// </summary>
	/// <param name="productid"></param>
	/// <param name="productname"></param>
	/// <param name="productdesc"></param>
	/// <param name="price"></param>
	public void Pay(string productid, string productname, string productdesc, int price, Action<string> onFinish)
	{
		// onFinish replaces any pending pay callback; only the latest caller receives the result
		// string.
		LorroFenSdkManager.Instance.Pay(productid, productname, productdesc, price, onFinish);
	}

	/// <summary>
	/// 补单接口
	/// </summary>
	public void CheckPay(Action<string> onFinish)
	{
		LorroFenSdkManager.Instance.CheckPay(onFinish);
	}

	/// <summary>
	/// 是否有视频
	/// </summary>
	/// <param name="pageType"></param>
	/// <returns></returns>
	public bool HasVideo(string pageType)
	{
		// Logs a fixed marker every time it is called.
		Debug.Log("111");

		return LorroFenSdkManager.Instance.CurLorroFenSdk.HasVideo(pageType);
	}

	/// <summary>
	/// 展示激励视频
	/// </summary>
	/// <param name="pageType"></param>
	/// <param name="state"></param>
	/// <param name="onFinish"></param>
	public void ShowVideo(string pageType, bool state = false, Action<int> onFinish = null)
	{
		LorroFenSdkManager.Instance.ShowVideo(pageType, state, onFinish);
	}

	/// <summary>
	/// 展示原生
	/// </summary>
	/// <param name="width"></param>
	/// <param name="height"></param>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <param name="pageType"></param>
	public void ShowNative(float width, float height, float x, float y, string pageType)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.ShowNative(width, height, x, y, pageType);
	}
	#endregion

	#region 商品续接口
	/// <summary>
	/// 退出游戏
	/// </summary>
	public void ShowExit()
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.ShowExit();
	}

	public void ShowExit(bool state)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.ShowExit(state);
	}

	public void HideBanner()
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.HideBanner();
	}

	/// <summary>
	/// 是否显示广告提示
	/// </summary>
	/// <returns></returns>
	public bool IsShowAdTip()
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.ShowAdTip();
	}

	/// <summary>
	/// toMore界面
	/// </summary>
	public void GoToMarket(Action<string> onFinish)
	{
		// Named GoToMarket here but forwards to GotoMarket in the manager.
		LorroFenSdkManager.Instance.GotoMarket(onFinish);
	}

	/// <summary>
	/// 兑换码
	/// </summary>
	/// <param name="code"></param>
	public void Redeem(string code, Action<string> onFinish)
	{
		LorroFenSdkManager.Instance.UseRedemptionCode(code, onFinish);
	}

	/// <summary>
	/// 拨打电话 SDK 里面有默认的 不用填入
	/// </summary>
	public void CallPhone(string number)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.CallPhone(number);
	}

	/// <summary>
	/// 打开邮箱
	/// </summary>
	public void OpenEmail()
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.OpenEmail();
	}

	/// <summary>
	/// 开关
	/// </summary>
	/// <param name="swichType"></param>
	/// <returns></returns>
	public bool CanShowSwich(string swichType)
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.CanShowSwich(swichType);
	}

	/// <summary>
	/// 跳转QQ
	/// </summary>
	/// <param name="number"></param>
	/// <returns></returns>
	public bool SkipQQ(string number)
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.SkipQQ(number);
	}

	/// <summary>
	/// 跳转微信公众号
	/// </summary>
	public void GotoOfficialAccount()
	{
		// Opens the URL from Unity rather than through the native bridge, so it also runs off
		// Android.
		Application.OpenURL(LorroFenSdk.WE_CHAT_URL);
	}

	/// <summary>
	/// 包含广告
	/// </summary>
	/// <returns></returns>
	public bool IncludeAd()
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.IncludeAd();
	}
	#endregion

	#region 数据统计
	/// <summary>
	/// 事件统计
	/// </summary>
	/// <param name="eventId"></param>
	public void OnEvent(string eventId)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.OnEvent(eventId);
	}

	/// <summary>
	/// 关卡结束
	/// </summary>
	/// <param name="id"></param>
	public void FinishLevel(string id)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.FinishLevel(id);
	}
	 
	/// <summary>
	/// 关卡失败
	/// </summary>
	/// <param name="id"></param>
	public void FailLevel(string id)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.FailLevel(id);
	}

	/// <summary>
	/// 关卡开始
	/// </summary>
	/// <param name="id"></param>
	public void StartLevel(string id)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.StartLevel(id);
	}
	#endregion

	/// <summary>
	/// 显示吐司
	/// </summary>
	/// <param name="toast"></param>
	public void ShowToast(string toast)
	{
		LorroFenSdkManager.Instance.CurLorroFenSdk.ShowToast(toast);
	}

	/// <summary>
	/// 获取屏幕ppi
	/// </summary>
	/// <returns></returns>
	public int GetPpi()
	{
		return LorroFenSdkManager.Instance.CurLorroFenSdk.GetPpi();
	}
}
