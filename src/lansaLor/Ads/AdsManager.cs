/*
 * Scene-persistent singleton that holds ad, analytics and sharing settings for the inspector, plus
 * helpers that spawn dialogue and loading prefabs under a canvas. The ad hooks only check the
 * ShowAds preference, which Awake defaults to 1, and they return early when it is 0. BuyProduct
 * bridges to LorroFenAdManager.Pay and reports results through the static itemPurchasedCallBack
 * event. The spawn helpers need CanvasObj, which InitializingAds sets through setCanvasParent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using System.Collections.Generic;
using lansaLor.Dialogues;
using lansaLor.Loading;

namespace lansaLor.Ads
{
    public class AdsManager : MonoBehaviour
    {

        public bool showDialogueBox;
        public GameObject CanvasObj;
        public GameObject dialogueBoxPrefab;
        public GameObject loadingPrefab;
        [HeaderAttribute("\t***Unity Ads Settings***")]
        [Space(10)]
        public bool unityAds;
        [Tooltip("Please enter the Unity ID according to your plateform ~lansaLor")]
        public string UnityAds_ID = string.Empty;
        public bool UnityTestAds;
        string UnityAds_zoneID = "rewardedVideo";

        bool showRewardedVideo = true;

        //***********************--Analytics--*************************
        List<string> delegateHistory;

        public string AnalyticsID = string.Empty;
        [Space(10)]
        [HeaderAttribute("\t***Google Analytics Settings***")]
        [Tooltip("Please enter the Google Analytics Tracking ID ~lansaLor")]
        public bool fireBaseAnalytics;
        //***********************--Sharing--*************************
        [HeaderAttribute("\t***Social Sharing Settings***")]
        [Space(10)]
        public bool CanShare = true;
        [TextArea]
        public string Description;
        public Texture2D ShareTexture;
        public enum typeOfSharing
        {
            Native_Text,
            Native_ScreenShot,
            Facebook_Text,
            Facebook_ScreenShot,
            Facebook_Texture,
            WhatsApp,
            Twitter_text,
            Twitter_ScreenShot
        }
        public typeOfSharing ShareType;

        [HeaderAttribute("\t***Play Games Service***")]
        [Space(10)]
        public bool enableServices;

        public void OnLoadingScreen()
        {
            // PlayerPrefs.GetInt also yields 0 for a missing key, but once Awake has run the key
            // exists with a default of 1.
            if (PlayerPrefs.GetInt("ShowAds") == 0)
            {
                return;
            }

            print("loading:  Ads");
        }
        public void OnCompleteScreen()
        {
            if (PlayerPrefs.GetInt("ShowAds") == 0)
            {
                return;
            }
        }
        public void OnCommonButtons()
        {
            if (PlayerPrefs.GetInt("ShowAds") == 0)
            {
                return;
            }

            print("Common:  Ads");
        }


        /// <summary>
        /// Subscribers receive whether the purchase succeeded and the product ID it was for.
        /// </summary>
        public delegate void OnItemPurchase(bool _resultOfPurchase, string _productID);
        public static event OnItemPurchase itemPurchasedCallBack;
        /// <summary>
        /// Pays for the product through the SDK; the result raises itemPurchasedCallBack.
        /// </summary>
        public void BuyProduct(string _productID)
        {
            // The product ID doubles as the name, the description is empty and the price is 0.
            // LorroFenSdkManager holds only one pay callback, so a second BuyProduct before a
            // reply replaces the first, and the reply is then reported under the later product ID.
            // Off Android no reply comes, so the event never fires.
            LorroFenAdManager.Instance.Pay(_productID, _productID, string.Empty, 0, result =>
            {
                // The event is null until some script subscribes; a raw reply such as "succ_x"
                // maps to true and anything else to false.
                if (itemPurchasedCallBack != null)
                {
                    itemPurchasedCallBack(result.StartsWith("succ"), _productID);
                }
            });
        }
        // Static singleton property
        public static AdsManager Instance
        {
            // Falls back to searching the loaded scenes when Awake has not yet stored an instance,
            // and returns null if none exists.
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<AdsManager>();
                }

                return _instance;
            }
        }

        protected static AdsManager _instance = null;
        // Use this for initialization
        void Awake()
        {
            // if the singleton hasn't been initialized yet
            if (_instance == null)
            {
                // The first AdsManager to wake becomes the instance and survives scene loads;
                // later copies destroy their whole GameObject.
                _instance = this;
                DontDestroyOnLoad(this);
            }
            else if (_instance != this)
            {
                Destroy(gameObject);
            }
            // Turns ads on by default for a first run, while an existing 0 is kept.
            if (!PlayerPrefs.HasKey("ShowAds"))
            {
                PlayerPrefs.SetInt("ShowAds", 1);
            }

        }

        void Start()
        {
        }
        public void logMessage(string value)
        {
            print(value);
        }
        public void setCanvasParent(GameObject go)
        {
            CanvasObj = go;
        }

        void OnLevelWasLoaded(int level)
        {
        }

        public void ShowDialogueBox(string _title, string _description, string _btnText = "OK", string _btnAction = "Accept")
        {
            GameObject go = Instantiate(dialogueBoxPrefab);
            // Passing false for worldPositionStays keeps the prefab's local layout relative to the
            // canvas; CanvasObj must be set before this call.
            go.transform.SetParent(CanvasObj.transform, false);
            go.GetComponent<DialogueBox>().ShowDialogueBox(_title, _description);
        }
        public void showLoading(string sceneName)
        {
            GameObject go = Instantiate(loadingPrefab);
            go.transform.SetParent(CanvasObj.transform, false);
            // Scene loading is handed to the loading prefab's LoadScene.
            go.GetComponent<LoadingScreen>().LoadScene(sceneName);
        }

        void AddLog(string text)
        {
            Debug.Log(text);
            delegateHistory.Insert(0, text + "\n");

            // Keep the size of our history to a maximum of 20 entries, removing the
            // oldest one whenever we get too big.
            int count = delegateHistory.Count;
            const int maxHistoryLength = 20;
            if (count > maxHistoryLength)
            {
                delegateHistory.RemoveRange(maxHistoryLength, count - maxHistoryLength);
            }
        }
        IEnumerator PostScreenshot()
        {
            // ReadPixels must wait until the end of the frame, after the screen has been fully
            // rendered.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            Destroy(tex);
            yield break;
        }

        //******************************--TWITTER--**************************************
        IEnumerator PostTwitterScreenshot()
        {
            // Same full-screen capture as PostScreenshot.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            Destroy(tex);
            yield break;
        }
        //******************************--END ||TWITTER--**************************************
        //******************************--FACEBOOK--**************************************

        IEnumerator PostFBScreenshot()
        {
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;

            // Create a texture the size of the screen, RGB24 format
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            Destroy(tex);

            yield break;
        }
        //******************************--END ||FACEBOOK--*********************************

    }
}
