/*
 * Walks an enemy through its patrol points in a loop using velocity. Update picks the next point
 * when within 0.1 units, sets the normalized direction times speed and flips the sprite, and
 * FixedUpdate applies that velocity to the Rigidbody2D.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PatrolEnemy : MonoBehaviour
{
    private int _currentIndex;
    private Vector3 _currentPoint;
    private Vector2 _velocity;
    [SerializeField] private Transform[] _patrolPoints;
    private Rigidbody2D _rb;
    [SerializeField] private float _speed;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _currentPoint = _patrolPoints[0].position;
    }

    private void FixedUpdate()
    {
        _rb.velocity = _velocity;
    }

    private void GoToNextPoint()
    {
        _currentIndex = (_currentIndex + 1) % _patrolPoints.Length;

        _currentPoint = _patrolPoints[_currentIndex].position;
    }

    private bool ReachedCurrentPoint()
    {
        return Vector2.Distance(transform.position, _currentPoint) < 0.1f;
    }

    private void Update()
    {
        if (ReachedCurrentPoint())
            GoToNextPoint();

        var direction = (_currentPoint - transform.position).normalized;
        _velocity = direction * _speed;

        // The sprite is flipped only while heading right by more than 0.1 in x.
        GetComponentInChildren<SpriteRenderer>().flipX = direction.x > 0.1f;
    }
}
