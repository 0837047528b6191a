/*
 * Lets the player climb inside this trigger. Entering stores their Rigidbody2D, and Jump or up
 * input starts climbing by making the body kinematic. FixedUpdate then moves it by input, and Jump
 * again or leaving the trigger restores physics.
 */
using UnityEngine;

public class Stairs : MonoBehaviour
{
    private bool _isClimbing;
    private Rigidbody2D _playerRb;

    [SerializeField] private float _climbSpeed = 5f;

    private void FixedUpdate()
    {
        if (!_playerRb || !_isClimbing) return;

        // Normalized so diagonal input is no faster than straight input; climbSpeed 5 moves 5
        // units per second in any direction.
        var input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;

        var climb = input * _climbSpeed;

        _playerRb.MovePosition(_playerRb.position + climb * Time.fixedDeltaTime);
    }

    private void LeaveClimb()
    {
        _playerRb.isKinematic = false;

        _playerRb.velocity = Vector2.zero;

        _isClimbing = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player")) return;

        _playerRb = collision.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player")) return;

        // Physics is restored before the reference is dropped, so the player does not stay
        // kinematic after leaving.
        LeaveClimb();
        _playerRb = null;
    }

    private void StartClimb()
    {
        _playerRb.isKinematic = true;

        _playerRb.velocity = Vector2.zero;

        _isClimbing = true;
    }

    private void Update()
    {
        if (!_playerRb) return;

        // The else keeps one Jump press from both starting and ending a climb in the same frame.
        if (!_isClimbing && (Input.GetButtonDown("Jump") || Input.GetAxisRaw("Vertical") > 0.1f))
            StartClimb();
        else if (_isClimbing && Input.GetButtonDown("Jump")) LeaveClimb();
    }
}
