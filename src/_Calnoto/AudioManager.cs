/*
 * Keeps one music player across scene loads. The first instance becomes Instance, survives loads
 * and starts its clip on its AudioSource, while any later copy destroys its own GameObject.
 */
using UnityEngine;

namespace _Calnoto
{
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance { get; protected set; }

        [SerializeField] private AudioClip _music;
        private AudioSource _source;

        private void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(this);

                _source = GetComponent<AudioSource>();
                _source.clip = _music;
                _source.Play();
            }
        }
    }
}
