using UnityEngine;
using UnityEngine.UI;
using _Calnoto;

public class Door : MonoBehaviour
{
    [SerializeField] private int _minScore = 1000;

    private bool _isOpen;
    private bool _playerInside;
    private Text _text;

    private void Start() => _text = GetComponentInChildren<Text>();

    private void Update()
    {
        // The player must stand in the open door and press Jump. After the last build scene, the next
        // load wraps to the first. A press lasts one frame, so it is read here and not in a physics callback.
        if (_playerInside && Input.GetButtonDown("Jump")) LevelManager.Instance.LoadNextWithLoop();

        // Once the door is open, the label is no longer rewritten.
        if (_isOpen) return;

        // Shows the points still needed until the score reaches the minimum.
        _text.text = $"{_minScore - UIManager.Instance.Score} LEFT!!!";

        if (UIManager.Instance.Score < _minScore) return;

        _isOpen = true;
        _text.text = "DOOR IS OPEN, JUMP!!!";
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;
        if (!_isOpen) return;
        _playerInside = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player")) _playerInside = false;
    }
}
