/*
 * On player contact, adds its value to the UIManager score, spawns the pick-up effect at its
 * position and destroys itself.
 */
using _Calnoto;
using UnityEngine;

public class Collectable : MonoBehaviour
{
    [SerializeField] private int _value;
    [SerializeField] private GameObject _pickUpAnimation;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player")) return;

        UIManager.Instance.Add(_value);

        Instantiate(_pickUpAnimation, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }
}
