/*
 * Keeps the camera still while the target stays within the boundary distances on both axes. Once
 * either axis is exceeded, it lerps toward the target plus an offset.
 */
using _Calnoto;
using UnityEngine;

public class CameraTracker2D : MonoBehaviour
{
    [SerializeField] private Transform _target;
    [SerializeField] private Vector3 _offset;
    [SerializeField] private Vector2 _boundaries = Vector2.one;
    [SerializeField] private float _smoothSpeed = 1f;

    private void Start()
    {
        if (!_target) _target = PlayerManager.Instance.Player.transform;
    }

    private void Update()
    {
        TrackTarget();
    }

    private bool CheckForOverlap()
    {
        var position = transform.position;

        var overlapX = Mathf.Abs(position.x - _target.position.x) > _boundaries.x;
        var overlapY = Mathf.Abs(position.y - _target.position.y) > _boundaries.y;

        return overlapX || overlapY;
    }

    private void TrackTarget()
    {
        if (!CheckForOverlap()) return;

        // The lerp fraction is smoothSpeed times frame time, so each frame closes a share of the
        // gap rather than moving at a fixed speed.
        transform.position = Vector3.Lerp(transform.position, _target.position + _offset, _smoothSpeed * Time.deltaTime);
    }
}
