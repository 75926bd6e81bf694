/*
 * Receives string results from the native side on the persistent GameObject that
 * LorroFenSdkManager.Init creates, and routes them to the callbacks stored in LorroFenSdkManager.
 * Video, redeem and check-pay results must have the form "succ_<data>", and anything else is
 * dropped silently. Market and pay results are forwarded as they arrive.
 */
using System;
using UnityEngine;

public class LorroFenSdkCallback : MonoBehaviour
{
    /// <summary>
    /// 回调播放视频
    /// </summary>
    /// <param name="data"></param>
    public void VedioPlayedCallback(string data)
    {
        // For example, "succ_gold" splits into two parts and fires the video callback with 1,
        // while "succ_a_b" (three parts) or "fail_x" does nothing, so the game is never told about
        // a failed view.
        String[] strData = data.Split('_');

        if (strData.Length == 2 && strData[0].Equals("succ"))
        {
            Debug.Log("goods:" + data);

            LorroFenSdkManager.Instance.InvokeShowVideoCallback(1);

        }
        else
        {
        }
    }

    public void GotoMarketCallback(string productID)
    {
        LorroFenSdkManager.Instance.InvokeMarketCallback(productID);
    }

    public void UseRedeemCodeCallBack(string data)
    {
        String[] strData = data.Split('_');

        if (strData.Length == 2 && strData[0].Equals("succ"))
        {
            // Only the part after the underscore is forwarded, so "succ_ABC" passes "ABC".
            String resData = strData[1];
            LorroFenSdkManager.Instance.InvokeRedeemCallback(resData);
        }
        else
        {

        }
    }

    public void PayCallBack(string result)
    {
        Debug.Log("支付回调");
        // Unlike the others, the whole string is passed on, so receivers such as
        // AdsManager.BuyProduct check the "succ" prefix themselves.
        LorroFenSdkManager.Instance.InvokePayCallback(result);
    }

    public void CheckPayCallBack(string result)
    {
        String[] strData = result.Split('_');

        if (strData.Length == 2 && strData[0].Equals("succ"))
        {
            String resData = strData[1];
            LorroFenSdkManager.Instance.InvokeCheckPayCallback(resData);
        }
        else
        {

        }
    }
} 
