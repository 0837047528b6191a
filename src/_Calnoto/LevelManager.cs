/*
 * Singleton wrapper over scene loading by build index. Splash, menu and credits load by configured
 * ids, which default to -1 and log an error until set. Relative loads work from the active scene's
 * build index, either refusing to step past the ends or wrapping around.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace _Calnoto
{
    public class LevelManager : MonoSingleton<LevelManager>
    {
        [SerializeField] private int _creditsId = -1;
        [SerializeField] private int _menuId = -1;
        [SerializeField] private int _splashScreenId = -1;

        public void LoadSplash()
        {
            if (_splashScreenId < 0)
            {
                Debug.LogError("SplashScreen Id isn't defined.");
                return;
            }

            SceneManager.LoadScene(_splashScreenId);
        }

        public void LoadMenu()
        {
            if (_menuId < 0)
            {
                Debug.LogError("Menu Id isn't defined.");
                return;
            }

            SceneManager.LoadScene(_menuId);
        }

        public void RestartCurrent() => SceneManager.LoadScene(CurrentSceneIndex());

        public void LoadPrevious()
        {
            var currentSceneId = CurrentSceneIndex();

            // Index 0 has no previous scene, so stepping back stops there with an error.
            if (currentSceneId <= 0)
            {
                Debug.LogError("There are no previous Scenes in Build Settings.");
                return;
            }

            var previousSceneId = currentSceneId - 1;
            SceneManager.LoadScene(previousSceneId);
        }

        public void LoadNext()
        {
            var scenesAmount = SceneManager.sceneCountInBuildSettings;
            var nextSceneId = CurrentSceneIndex() + 1;

            // With 5 scenes in the build and active index 4, next would be 5, which is out of
            // range.
            if (nextSceneId >= scenesAmount)
            {
                Debug.LogError("There are no next Scenes in Build Settings.");
                return;
            }

            SceneManager.LoadScene(nextSceneId);
        }

        public void LoadNextWithLoop()
        {
            var nextSceneId = CurrentSceneIndex() + 1;
            // Wraps with modulo: with 5 scenes, index 4 leads to 0 and index 2 leads to 3.
            nextSceneId %= SceneManager.sceneCountInBuildSettings;

            SceneManager.LoadScene(nextSceneId);
        }

        public void LoadCredits()
        {
            if (_creditsId < 0)
            {
                Debug.LogError("Credits Id isn't defined.");
                return;
            }

            SceneManager.LoadScene(_creditsId);
        }

        private static int CurrentSceneIndex() => SceneManager.GetActiveScene().buildIndex;
    }
}
