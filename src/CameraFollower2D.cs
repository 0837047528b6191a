/*
 * Smoothly follows a target, the player from PlayerManager when none is assigned, adding a fixed
 * offset and a sideways look-ahead. The look-ahead jumps toward the direction of horizontal
 * movement and eases back to zero when the target slows.
 */
using _Calnoto;
using UnityEngine;

public class CameraFollower2D : MonoBehaviour
{
    [SerializeField] private float _lookAheadThreshold = 0.1f;
    [SerializeField] private float _lookAheadFactor = 3f;
    [SerializeField] private float _recenterSpeed = 0.5f;
    [SerializeField] private float _smoothSpeed = 1.0f;
    [SerializeField] private Transform _target;
    [SerializeField] private Vector3 _offSet;

    private Vector3 _lastPosition;
    private Vector3 _lookAheadPos;
    private Vector3 _dampVelocity;

    private void Start()
    {
        if (!_target) _target = PlayerManager.Instance.Player.transform;

        _lastPosition = _target.position;
    }

    private void LateUpdate()
    {
        var xDelta = (_target.position - _lastPosition).x;

        // Uses the target's per-frame x change: with factor 3, moving right by more than 0.1 sets
        // the look-ahead to (3,0,0), otherwise it drifts toward zero at recenterSpeed units per
        // second.
        if (Mathf.Abs(xDelta) > _lookAheadThreshold)
            _lookAheadPos = _lookAheadFactor * Vector3.right * Mathf.Sign(xDelta);
        else
            _lookAheadPos = Vector3.MoveTowards(_lookAheadPos, Vector3.zero, Time.deltaTime * _recenterSpeed);

        var targetPosition = _target.position + _lookAheadPos + _offSet;

        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref _dampVelocity, _smoothSpeed);

        _lastPosition = _target.position;
    }
}
