/*
 * Drives the player's Rigidbody2D. Move and Jump are called from input code, while FixedUpdate
 * checks for ground with a circle overlap, applies the stored horizontal velocity while keeping
 * vertical velocity, and reports grounded state to the animator.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(PlayerAnimator2D))]
public class PlayerMotor2D : MonoBehaviour
{
    private bool _isGrounded;
    private float _horizontalVelocity;
    private Rigidbody2D _rigidbody2D;
    private PlayerAnimator2D _animator;

    [SerializeField] private float _speed = 5f;
    [SerializeField] private float _jumpSpeed = 12f;
    [SerializeField] private bool _canMoveOnAir;

    [SerializeField] private float _groundedRadius = 0.2f;
    [Space(5)]
    [Header("Ground Check")]
    [SerializeField] private Transform _groundCheck;
    [SerializeField] private LayerMask _walkableLayer;

    [SerializeField] private AudioClip _jumpSound;
    [SerializeField] private float _sfxVolume = 0.125f;

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _animator = GetComponent<PlayerAnimator2D>();
    }

    private void FixedUpdate()
    {
        CheckForGround();

        // Only x is overwritten, so gravity and jump speed keep controlling y.
        _rigidbody2D.velocity = new Vector2(_horizontalVelocity, _rigidbody2D.velocity.y);
        _animator.Grounded = _isGrounded;
    }

    public void Move(float direction)
    {
        // In the air without air control, the previous horizontal velocity is kept, so the player
        // holds the momentum of the takeoff.
        if (!_isGrounded && !_canMoveOnAir) return;

        _horizontalVelocity = direction * _speed;
        _animator.Velocity = Mathf.Abs(_horizontalVelocity);
    }

    public void Jump()
    {
        if (!_isGrounded) return;

        AudioSource.PlayClipAtPoint(_jumpSound, transform.position, _sfxVolume);

        _rigidbody2D.velocity = new Vector2(_horizontalVelocity, _jumpSpeed);
        // Cleared at once, so further Jump or Move calls before the next FixedUpdate treat the
        // player as airborne.
        _isGrounded = false;
    }

    private void CheckForGround()
    {
        var hits = Physics2D.OverlapCircleAll(_groundCheck.position, _groundedRadius, _walkableLayer);
        _isGrounded = hits.Length > 0;
    }
}
