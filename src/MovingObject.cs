/*
 * Moves an object through its patrol points in order and loops, switching target once within 0.1
 * units of the current point.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    private int _currentIndex;
    [SerializeField] private Transform[] _patrolPoints;
    [SerializeField] private float _speed;
    private Vector3 _targetPoint;

    private void Awake()
    {
        // The first target is point 0, matching the index's default of 0.
        _targetPoint = _patrolPoints[0].position;
    }

    private void GoToNextPoint()
    {
        // Wraps around: with three points, index 2 goes to 0, so the path loops instead of
        // reversing.
        _currentIndex = (_currentIndex + 1) % _patrolPoints.Length;

        _targetPoint = _patrolPoints[_currentIndex].position;
    }

    private void MoveToPoint(Vector3 targetPoint)
    {
        transform.position = Vector2.MoveTowards(
            transform.position,
            targetPoint,
            Time.deltaTime * _speed);
    }

    private bool ReachedCurrentPoint()
    {
        return Vector2.Distance(transform.position, _targetPoint) < 0.1f;
    }

    private void Update()
    {
        if (ReachedCurrentPoint())
            GoToNextPoint();

        MoveToPoint(_targetPoint);
    }
}
