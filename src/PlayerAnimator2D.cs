/*
 * Holds grounded and speed values set by PlayerMotor2D and copies them into the child Animator's
 * parameters every frame.
 */
using UnityEngine;

public class PlayerAnimator2D : MonoBehaviour
{
    private Animator _animator;

    public bool Grounded { get; set; }
    public float Velocity { get; set; }

    private void Awake()
    {
        _animator = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        _animator.SetBool("Grounded", Grounded);
        _animator.SetFloat("Velocity", Velocity);
    }
}
