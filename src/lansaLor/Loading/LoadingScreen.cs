using UnityEngine;
using UnityEngine.SceneManagement;

namespace lansaLor.Loading
{
    /// <summary>
    /// Loading prefab's screen; AdsManager.showLoading hands it the scene to load.
    /// </summary>
    public class LoadingScreen : MonoBehaviour
    {
        public void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
