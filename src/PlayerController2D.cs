/*
 * Reads raw horizontal input and Jump each frame and hands them to PlayerMotor2D, then flips the
 * child sprite to face the input direction.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMotor2D))]
public class PlayerController2D : MonoBehaviour
{
    private float _horizontalInput;
    private PlayerMotor2D _motor;
    private SpriteRenderer _spriteRenderer;

    private void Awake()
    {
        _motor = GetComponent<PlayerMotor2D>();
        _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
    }

    private void Update()
    {
        HandleInput();
        Flip();
    }

    private void HandleInput()
    {
        _horizontalInput = Input.GetAxisRaw("Horizontal");
        _motor.Move(_horizontalInput);

        if (Input.GetButtonDown("Jump"))
            _motor.Jump();
    }

    private void Flip()
    {
        // Inside the band of plus or minus 0.1, the last facing is kept, so releasing input
        // doesn't snap the sprite back.
        if (_horizontalInput < -0.1)
            _spriteRenderer.flipX = true;
        else if (_horizontalInput > 0.1) _spriteRenderer.flipX = false;
    }
}
