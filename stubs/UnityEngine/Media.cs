// Stand-in for Unity's engine: Animator parameters, sprites, cameras and sound, the speaker printing what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public IReadOnlyDictionary<string, object> Parameters => _parameters;

        public void SetBool(string name, bool value) => _parameters[name] = value;

        public void SetFloat(string name, float value) => _parameters[name] = value;

        public void SetTrigger(string name) => _parameters[name] = true;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy._parameters = new Dictionary<string, object>(_parameters);
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Speaker(clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Speaker(clip);

        private static void Speaker(AudioClip clip) => Console.WriteLine($"[Audio] {clip?.name}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
