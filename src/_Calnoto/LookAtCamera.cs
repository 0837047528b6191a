/*
 * Matches this object's rotation to the main camera's at Start and in every LateUpdate, so it
 * keeps facing the camera's way.
 */
using UnityEngine;

namespace _Calnoto
{
    public class LookAtCamera : MonoBehaviour
    {
        private Camera _cam;

        private void Start()
        {
            _cam = Camera.main;

            transform.rotation = _cam.transform.rotation;
        }

        private void LateUpdate() => transform.rotation = _cam.transform.rotation;
    }
}
