/*
 * Startup step: it hands its canvas to the AdsManager singleton and, two seconds later, asks it to
 * show the loading screen for the configured start scene.
 */
using UnityEngine;
using lansaLor.Ads;

namespace lansaLor.Ads
{
    public class InitializingAds : MonoBehaviour
    {
        public GameObject CanvasObjRef;
        public string GameStartSceneName = "MainMenu";
        // Use this for initialization
        void Start()
        {
            // Unity's bool conversion is false for a missing or destroyed AdsManager, so both
            // calls are skipped instead of failing.
            if (AdsManager.Instance)
            {
                AdsManager.Instance.setCanvasParent(CanvasObjRef);
                AdsManager.Instance.logMessage("Hello world! - InitializingAds");
            }
            Invoke("LoadNext", 2);
        }
        void LoadNext()
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.showLoading(GameStartSceneName);
            }
            // Cancels any remaining Invoke calls on this component.
            CancelInvoke();
        }
    }
}
