/*
 * Loads the saved AdsCounter into counterValue on start, first storing 0 under that key when it is
 * missing, so a new install reads 0.
 */
using UnityEngine;
using lansaLor.Ads;
using UnityEngine.UI;

public class VideoTasks : MonoBehaviour {
    /// <summary>
    ///  Tasks and Counter
    /// </summary>
    public GameObject watchVideoObj;
    public Button watchBtn;
    public int counterValue;
    public int currentTask;
    // Use this for initialization
    void Start () {
        if (!PlayerPrefs.HasKey("AdsCounter"))
        {
            PlayerPrefs.SetInt("AdsCounter", 0);
        }
        counterValue = PlayerPrefs.GetInt("AdsCounter");
    }
}
