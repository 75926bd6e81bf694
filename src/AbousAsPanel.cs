/*
 * Drives an about/support panel. On start it shows or hides two buttons according to remote
 * switches read through LorroFenAdManager, and it writes the app version into a text field. Its
 * public click handlers forward QQ, email and store requests to the same manager, which creates
 * the SDK on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbousAsPanel : MonoBehaviour
{
	public GameObject		aboutAsPanel;

	public Text 			textVersion;

	public Button			_lorroFenButton;
	public Button			_qqButton;
	public Button			_emailButton;
	public Button			_phoneButton;
    public Button           _btnAboutUs;
    public Button           _btnFiveStar;

	// Use this for initialization
	void Start ()
	{
		// Runs before the version is written, so the button visibility depends only on the
		// switches read there; off Android every switch reads false, so both buttons start hidden.
		CheckToShowAboutUs();

		textVersion.text		=	Application.version;
	}

	public void OnClick_lorroFenButton()
	{
	}

	// QQ
	public void OnClick_qqButtonn()
	{
		// The target is the fixed QQ_SERVICE constant from LorroFenSdk, not a field on this panel;
		// the bool result is not used.
		LorroFenAdManager.Instance.SkipQQ(LorroFenSdk.QQ_SERVICE);
	}

	// 邮箱
	public void OnClick_emailButton()
	{
		LorroFenAdManager.Instance.OpenEmail();
	}

	// 电话
	public void OnClick_phoneButton()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		
	}



	public void GoToMarket()
	{
		// The lambda becomes the single stored market callback in LorroFenSdkManager and only runs
		// if the native side later replies through LorroFenSdkCallback.GotoMarketCallback.
		LorroFenAdManager.Instance.GoToMarket(onfinish => {
			Debug.Log("商店返回");
		});
	}

    public void CloseFiveStar()
    {
        // Hides only the five-star button; it stays hidden until this panel's Start runs again.
        _btnFiveStar.gameObject.SetActive(false);
    }


    private void CheckToShowAboutUs()
    {
        // Each button mirrors one switch: the customer-service switch drives the about-us button
        // and the market-entrance switch drives the five-star button, each read by its own native
        // call.
        if(LorroFenAdManager.Instance.CanShowSwich(LorroFenSdk.SWICHTYPE_KEFU))
        {
            _btnAboutUs.gameObject.SetActive(true);
        }
        else
        {
            _btnAboutUs.gameObject.SetActive(false);
        }



        if (LorroFenAdManager.Instance.CanShowSwich(LorroFenSdk.SWICHTYPE_SHOW_ENTRANCE))
        {
            _btnFiveStar.gameObject.SetActive(true);
        }
        else
        {
            _btnFiveStar.gameObject.SetActive(false);
        }
    }
}
