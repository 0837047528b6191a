/*
 * Smoothly moves the camera toward the target plus a fixed offset in LateUpdate, after other
 * objects have moved. With no target, it logs a warning every frame and stays put.
 */
using UnityEngine;

namespace _Calnoto
{
    public class CameraFollower : MonoBehaviour
    {
        [SerializeField] private Vector3 _cameraOffset;
        private Vector3 _dampVelocity;
        [SerializeField] private float _smoothTime = 0.1f;
        [SerializeField] private Transform _target;

        private void LateUpdate()
        {
            if (!_target)
            {
                Debug.LogWarning("Camera doesn't have a target.");
                return;
            }

            var targetPosition = _target.position + _cameraOffset;
            transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref _dampVelocity, _smoothTime);
        }
    }
}
