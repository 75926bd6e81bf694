/*
 * Singleton that owns the single SDK object and keeps one pending callback for each kind of
 * request. Each request method stores the caller's delegate and then calls the SDK; later, the
 * matching Invoke method, driven by LorroFenSdkCallback, fires whichever delegate was stored last.
 * Delegates are never cleared, so a new request replaces an older pending one, and a repeated
 * native reply calls the same delegate again.
 */
using System;
using UnityEngine;

public class LorroFenSdkManager
{
	/// <summary>
	/// When false, every SDK call becomes a no-op and every query returns its default.
	/// </summary>
	public static bool ENABLE = true;

	public static int INTERSECT_CUSTOM_EXIT = 1;
	public static int INTERSECT_CUSTOM_FIRST = 2;
	public static int INTERSECT_CUSTOM_STARTLEVEL = 3;
	public static int INTERSECT_CUSTOM_PAUSE = 4;
	public static int INTERSECT_CUSTOM_ENDLEVEL = 5;
	//单例
	private static LorroFenSdkManager _instance = null;
	//遗存当前sdk对象
	private ILorroFenSdk _curLorroFenSdk;

	//视频回调
	private Action<int> _onShowVideoCallback;

	//插页回调
	private Action<int> _onIntersectCallback;

	//商店回调
	private Action<string> _onMarketCallback;

	//支付回调
	private Action<string> _onPayCallBack;

	//补单回调
	private Action<string> _onCheckPayCallBack;

	//兑换回调
	private Action<string> _onUseRedemptionCodeCallBack;

	//加锁同步
	private static readonly object _lock = new object();

	/// <summary>
	/// Double-checked lock: the second null test inside the lock keeps two threads from both
	/// constructing an instance. The first access must be on Unity's main thread, because Init
	/// creates a GameObject.
	/// </summary>
	public static LorroFenSdkManager Instance
	{
		get
		{
			if (_instance == null)
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = new LorroFenSdkManager();
						_instance.Init();
					}
				}
			}
			return _instance;
		}
	}

	public void Build()
	{
	}

	private void Init()
	{
		_curLorroFenSdk = new LorroFenSdk();
		_curLorroFenSdk.Init();

		// The callback receiver lives on this scene-persistent object, so native replies still
		// find it after scene changes.
		GameObject glb = new GameObject("Global");
		UnityEngine.Object.DontDestroyOnLoad(glb);
		glb.AddComponent<LorroFenSdkCallback>();
	}

	/// <summary>
	/// Assigning a new SDK here does not call Init on it.
	/// </summary>
	public ILorroFenSdk CurLorroFenSdk
	{
		set
		{
			_curLorroFenSdk = value;
		}
		get
		{
			return _curLorroFenSdk;
		}
	}

	public void InvokeShowVideoCallback(int data)
	{
		if (_onShowVideoCallback != null)
		{
			_onShowVideoCallback(data);
		}
	}

	public void InvokeIntersectCallback(int data)
	{
		if (_onIntersectCallback != null)
		{
			_onIntersectCallback(data);
		}
	}

	public void InvokeMarketCallback(string productID)
	{
		if (_onMarketCallback != null)
		{
			_onMarketCallback(productID);
		}
	}

	public void InvokePayCallback(string productID)
	{
		if (_onPayCallBack != null)
		{
			_onPayCallBack(productID);
		}
	}

	public void InvokeCheckPayCallback(string productID)
	{
		if (_onCheckPayCallBack != null)
		{
			_onCheckPayCallBack(productID);
		}
	}

	public void InvokeRedeemCallback(string productID)
	{
		if (_onUseRedemptionCodeCallBack != null)
		{
			_onUseRedemptionCodeCallBack(productID);
		}
	}

	//游戏推荐入口
	public void GotoMarket(Action<string> onFinish)
	{
		_onMarketCallback = onFinish;
		_curLorroFenSdk.GotoMarket();
	}

	public void ShowVideo(string pageType, bool state, Action<int> onFinish)
	{
		// Overwrites any callback from an earlier ShowVideo that has not replied yet.
		_onShowVideoCallback = onFinish;
		_curLorroFenSdk.ShowVideo(pageType, state);
	}
		
	public void ShowInterstitial(string pageType, bool state, Action<int> onFinish)
	{
		_onIntersectCallback = onFinish;
		_curLorroFenSdk.ShowInterstitial(pageType, state);
	}

	public void Pay(string productid, string productname, string productdesc, int price, Action<string> onFinish)
	{
		_onPayCallBack = onFinish;
		_curLorroFenSdk.Pay(productid, productname, productdesc, price);
	}

	//补订
	public void CheckPay(Action<string> onFinish)
	{
		_onCheckPayCallBack = onFinish;
		_curLorroFenSdk.CheckPay();
	}

	//兑换
	public void UseRedemptionCode(string code, Action<string> onFinish)
	{
		_onUseRedemptionCodeCallBack = onFinish;
		_curLorroFenSdk.UseRedemptionCode(code);
	}
}
