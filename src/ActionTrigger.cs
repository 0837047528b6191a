/*
 * Toggles an Actionable on another object when the player presses Submit inside this trigger. The
 * trigger callbacks track whether the player is present, and Update flips a stored on/off state
 * and passes it on.
 */
using UnityEngine;

public class ActionTrigger : MonoBehaviour
{
    private bool _inActionRange;
    private Actionable _actionable;
    private bool _isActive;

    [SerializeField] 
    private GameObject _actionableObject;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            _inActionRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            _inActionRange = false;
        }
    }

    private void Start()
    {
        _actionable = _actionableObject.GetComponent<Actionable>();
    }

    private void Update()
    {
        if (!_inActionRange || !Input.GetButtonDown("Submit")) return;

        // The state lives here, so each press alternates on and off no matter what the Actionable
        // shows.
        _isActive = !_isActive;

        _actionable.Activate(_isActive);
    }
}
