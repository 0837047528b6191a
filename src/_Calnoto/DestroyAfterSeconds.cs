/*
 * Destroys its GameObject the given number of seconds after Start.
 */
using UnityEngine;

namespace _Calnoto
{
    public class DestroyAfterSeconds : MonoBehaviour
    {
        [SerializeField] private float _seconds = 1f;

        private void Start() => Destroy(gameObject, _seconds);
    }
}
