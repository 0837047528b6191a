/*
 * Base for one-instance components: the first Awake sets the static Instance and later ones
 * destroy their GameObject. Subclasses overriding Awake must call the base.
 */
using UnityEngine;

namespace _Calnoto
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get; protected set; }

        protected virtual void Awake()
        {
            if (Instance == null)
                Instance = this as T;
            else
                Destroy(gameObject);
        }
    }
}
