/*
 * Runs the main menu. OpenMenu hides every CanvasGroup in Menues except the named one, which
 * Update fades in and then makes interactive. Level progress lives in PlayerPrefs, where
 * TotalLevels counts unlocked levels and SelectedLevel holds the choice. Start seeds those keys,
 * collects the level buttons, greys locked ones and selects the highest unlocked level.
 * SelectLevel restarts the typewriter coroutine that writes the objective, level label and reward,
 * and shows the start panel only for unlocked levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using lansaLor.Ads;

public class UIManager : MonoBehaviour
{

    public GameObject storepanel;
    public GameObject canvasObjRef;
    //Referance to all menus
    public CanvasGroup[] Menues;
    //Currmenu name
    public string currentMenu = "MainMenu";
    //ChnageSpeed
    public float changeSpeed =2.0f;
    /// <summary>
    /// True while CurrentMenuCG is fading in; Update clears it once alpha reaches 1 and input is
    /// enabled.
    /// </summary>
    private bool canChange = false;
    //Reference to current canvasGroup
    private CanvasGroup CurrentMenuCG;

    //UIElements Description
    public Text DescriptionTxt;
    //Level Txt
    public Text LevelTxt;

    public Text MissionTitleTxt;

    public Text MissionDescriptionTxt;

    public GameObject GameStartPanel;
    //Level Objective
    public Text ObjectiveTxt;
    //Level Reward
    public Text RewardTxt;
    //Type Speed
    public float typingSpeed=0.5f;
    //Level Description
    public string levelDescription = "Hello world!";
    //Level buttons are childs of level parent
    public GameObject LevelParent;
    //Loced Level btn Sprite
    public Sprite Locked;
    //UnLocked Level btn sprite
    public Sprite Unlocked;
    //Main Menu panel rev to checking App quit
    public GameObject MainMenuPanel;
    //Reference to current level
    private int currentLevel = 0;
    //list
    public List<Button> LevelButtons = new List<Button>();

    //Referance to exit btn
    public Button btnExit;

    // Use this for initialization
    void Start()
    {


        // The time scale persists across scene loads, so this undoes the 0 that playbutton sets.
        Time.timeScale = 1.0f;
        OpenMenu("MainMenu");
        if (!PlayerPrefs.HasKey("TotalLevels"))
        {
            // A fresh install starts with one unlocked level, so the first selection below is
            // level index 0.
            PlayerPrefs.SetInt("TotalLevels", 1);
        }
        if (!PlayerPrefs.HasKey("SelectedLevel"))
        {
            PlayerPrefs.SetInt("SelectedLevel", 0);
        }
        LevelButtons.Clear();
        // The last child of LevelParent is left out, so it never becomes a level button.
        for (int i = 0; i < LevelParent.transform.childCount - 1; i++)
        {
            LevelButtons.Add(LevelParent.transform.GetChild(i).gameObject.GetComponent<Button>());
        }
        MissionTitleTxt.text =  (GameData.Instance.getSelectedMission(0).getName());
        MissionDescriptionTxt.text =  (GameData.Instance.getSelectedMission(0).getDescription());
        UpdateLevelsUI();
        // Selects the highest unlocked level: with TotalLevels 3, that is index 2.
        SelectLevel(PlayerPrefs.GetInt("TotalLevels") - 1);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.setCanvasParent(canvasObjRef);
        }
    }
    /// <summary>
    /// Colors unlocked buttons white and locked ones grey; index 0 is skipped and keeps its own
    /// color. With TotalLevels 3, buttons 1 and 2 turn white and the rest grey.
    /// </summary>
    void UpdateLevelsUI()
    {
       
        for (int i = 1; i < LevelButtons.Count; i++)
        {
           
            if (i < PlayerPrefs.GetInt("TotalLevels"))
            {
             
                LevelButtons[i].GetComponent<Image>().color =Color.white;
                continue;
            }
            LevelButtons[i].GetComponent<Image>().color = Color.grey;
        }
    }
    /// <summary>
    /// Writes _message one character per typingSpeed seconds; WaitForSeconds uses scaled time, so
    /// typing stalls while timeScale is 0. A 20-character objective at 0.5 s takes 10 s. isLocked
    /// decides whether the start panel shows at the end.
    /// </summary>
    IEnumerator typeMyMessage(string _message,bool isLocked)
    {
        DescriptionTxt.text = string.Empty;
        LevelTxt.text = string.Empty;
        RewardTxt.text = string.Empty;
        if (GameStartPanel.activeInHierarchy)
        {
            GameStartPanel.SetActive(false);
        }
        foreach (char textChar in _message)
        {
            DescriptionTxt.text += textChar;
            yield return new WaitForSeconds(typingSpeed);
        }
        // Only Chinese gets its own label; every other language gets the English text. The level
        // number shown is one-based.
        if (I2.Loc.LocalizationManager.CurrentLanguage=="Chinese")
        {
            LevelTxt.text = ("关卡: " + (currentLevel + 1).ToString());
        }
        else
        {
            LevelTxt.text = ("Level: " + (currentLevel + 1).ToString());
        }
        RewardTxt.text = GameData.Instance.getSelectedLevel(0, currentLevel).getReward().ToString();
        GameStartPanel.SetActive(isLocked);
        // Stops this coroutine and any other coroutine running on the component.
        StopAllCoroutines();
    }
    // Update is called once per frame
    void Update()
    {
        // The exit button shows everywhere except while the main menu is fully visible.
        if (MainMenuPanel.GetComponent<CanvasGroup>().alpha == 1.0f)
        {
            btnExit.gameObject.SetActive(false);
        }
        else
        {
            btnExit.gameObject.SetActive(true);
        }
        if (canChange)
        {
            //Changing the menu if canChange is true
            if (CurrentMenuCG.alpha != 1.0f)
            {
                // MoveTowards lands exactly on 1, so the else branch is reached; at changeSpeed 2,
                // a fade from 0 lasts half a second.
                CurrentMenuCG.alpha = Mathf.MoveTowards(CurrentMenuCG.alpha, 1.0f, Time.deltaTime * changeSpeed);

            }
            else
            {
                //if AlphaReached to 1.0f to that menu Make it interactable and block raycast.
                CurrentMenuCG.interactable = true;
                CurrentMenuCG.blocksRaycasts = true;
                canChange = false;
            }
        }
    }


    #region TotalMenus

    //Open selected menu
    public void OpenMenu(string Name)
    {

        // Entering level selection also asks the ad manager for a top banner.
        if (Name == "LevelSelection")
        {
            Debug.Log("关卡上方展示Banner");
            LorroFenAdManager.Instance.ShowBanner(LorroFenSdk.TOP, LorroFenSdk.PAGE_MAIN);
        }
        // Other menus hide at once, while the chosen one keeps its current alpha and fades up from
        // there. If no name matches, every menu is hidden and currentMenu keeps its old value.
        foreach (CanvasGroup p in Menues)
        {
            if (p.gameObject.name == Name)
            {
                currentMenu = Name;
                CurrentMenuCG = p;
                canChange = true;
                continue;
            }
            p.alpha = 0;
            p.interactable = false;
            p.blocksRaycasts = false;
        }
    }

    //Back
    public void Back()
    {
        // Maps each menu to its parent; back from the main menu opens ExitMenu, and names not
        // listed do nothing.
        switch (currentMenu)
        {
            case "AboutusPanel":
                OpenMenu("MainMenu");
                break;
            case "MainMenu":
                OpenMenu("ExitMenu");
                break;
            case "LevelSelection":
                OpenMenu("MainMenu");
                break;
            case "Settings":
                OpenMenu("MainMenu");
                break;
            case "Store":

                // In the store, back first returns to the Categories submenu and goes to the main
                // menu only from there.
                StoreUIManager storePanel = FindObjectOfType<StoreUIManager>();
                if (storePanel.currentSubmenu == "Categories")
                {
                    OpenMenu("MainMenu");
                }
                else
                {
                    storePanel.OpenSubmenu("Categories");
                }
                break;
            case "ClockInDialog":
                OpenMenu("MainMenu");
                break;
        }
    }

    public void PlayGame()
    {
        AdsManager.Instance.showLoading("AztekGame");
    }

    /// <summary>
    /// Levels below TotalLevels are unlocked: they are saved as SelectedLevel and their objective
    /// is typed with the start panel shown. A locked level retypes the last objective with no start
    /// panel, though currentLevel still changes, so the label and reward follow it.
    /// </summary>
    public void SelectLevel(int lvl)
    {
        currentLevel = lvl;
        if (lvl < PlayerPrefs.GetInt("TotalLevels"))
        {
            PlayerPrefs.SetInt("SelectedLevel", lvl);
            levelDescription = GameData.Instance.getSelectedLevel(0, lvl).getObjective();
            StopAllCoroutines();
            StartCoroutine(typeMyMessage(levelDescription,true));
            return;
        }
        StopAllCoroutines();
        StartCoroutine(typeMyMessage(levelDescription,false));
    }
    /// <summary>
    /// Pauses time; Start sets it back to 1.
    /// </summary>
    public void playbutton()
    {
        Time.timeScale = 0.0f;
    }
    public void quitApplication()
    {
        Application.Quit();
    }
#endregion
    /// <summary>
    /// Unknown button names do nothing; Rateus builds this app's store page from
    /// Application.identifier.
    /// </summary>
    public void OnButtonClick(string typeOfButton)
    {
        if (typeOfButton.Equals("MoreGames"))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Jalrotix+Games");
        }
        else if (typeOfButton.Equals("Rateus"))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }

    public void storesystem()
    {
        storepanel.SetActive(true);
    }
    public void storesystemback()
    {
        storepanel.SetActive(false);
    }
}
