/*
 * Declares the calls a platform SDK wrapper must provide: ad checks and display for interstitial,
 * banner, video and native ads, each keyed by a page type string, plus payment and redemption,
 * level and event reporting, and device helpers such as calls, email, toasts and screen PPI.
 */
using System.Collections.Generic;

public interface ILorroFenSdk
{
    void Init();
    void CloseAllAd();
    void CloseAd(int adType);
    void Pay(string productid, string productname, string productdesc, int price);
    void CheckPay();
    void UseRedemptionCode(string redeemCode);
    bool HasInterstitial(string pageType);
    void ShowInterstitial(string pageType, bool state);
    void ShowBanner(int anchor, string pageType);
    void HideBanner();
    bool HasBanner(string pageType);
    void ShowVideo(string pageType, bool state);
    bool HasVideo(string pageType);
    /// <summary>
    /// Size and position are plain floats, and the interface fixes no unit.
    /// </summary>
    void ShowNative(float width, float height, float x, float y, string pageType);
    bool HasNative(string pageType);
    void HideNative();
    bool CanShowSwich(string swichType);
    bool ShowAdTip();
    void CallPhone(string number);
    void OpenEmail();
    bool SkipQQ(string number);
    bool IncludeAd();
    void ShowExit();
    void ShowExit(bool state);
    bool CanShowMarket();
    void GotoMarket();
    void SetLevel(int level);
    void StartLevel(string level);
    void FailLevel(string level);
    void FinishLevel(string level);
    void OnPlayerLevel(int level);
    void OnEvent(string eventId);
    void OnEvent(string eventId, Dictionary<string, string> dic);
    void OnEventValue(string eventId, Dictionary<string, string> dic, int value);
    void ShowToast(string toast);
    int GetPpi();
}
