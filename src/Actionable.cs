/*
 * Forwards an on/off value to the Animator's isActive bool, using the Animator cached in Awake
 * that RequireComponent guarantees.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Actionable : MonoBehaviour
{
    private Animator _animator;

    internal void Activate(bool value)
    {
        _animator.SetBool("isActive", value);
    }

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
}
