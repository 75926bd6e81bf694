/*
 * Persists across scenes and, every frame, handles the back key and shows an interstitial after a
 * stretch without touches. The idle timer counts up by frame time and restarts whenever any finger
 * is on the screen or an ad has just been requested.
 */
using UnityEngine;

public class CheckTouchinputShowAd : MonoBehaviour
{
	private const int CHECK_SHOW_AD_TIME					=	30;

	private float _curCheckTime;

    private bool backPressedOnce;
	// Use this for initialization
	void Start ()
	{
		_curCheckTime					=	0;

		// Keeps the idle timer and the back-key state alive through scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{

        ExitGames();

        if (Input.touchCount > 0)
		{
			_curCheckTime			=	0;
		}

		// With the 30-second limit, a player who stops touching at t=0 gets an interstitial at
		// about t=30, and again around t=60 if still idle.
		_curCheckTime				+=	Time.deltaTime;

		if(_curCheckTime >= CHECK_SHOW_AD_TIME)
		{
			LorroFenAdManager.Instance.ShowInterstitial(LorroFenSdk.PAGE_NOACTION);

			_curCheckTime			=	0;
		}
        
    }

    // 返回键退出游戏
    public void ExitGames()
    {
        // The flag has no timeout: the first Escape shows the toast and arms it, and the next
        // Escape, at any later time, calls ShowExit and disarms it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!backPressedOnce)
            {
                LorroFenAdManager.Instance.ShowToast("再按一次退出游戏");
                backPressedOnce = true;
            }
            else if (backPressedOnce)
            {
                LorroFenAdManager.Instance.ShowExit();
                backPressedOnce = false;
            }
        }
    }
}
