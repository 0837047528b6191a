/*
 * Singleton that pauses by setting the time scale to 0, resumes at 1, and quits the application.
 */
using UnityEngine;

namespace _Calnoto
{
    public class GameManager : MonoSingleton<GameManager>
    {
        public void Pause() => Time.timeScale = 0;

        public void UnPause() => Time.timeScale = 1;

        public void Quit() => Application.Quit();
    }
}
