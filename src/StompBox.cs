/*
 * A trigger enabled only while its parent body falls faster than 0.1 downward. Touching an enemy
 * then spawns the death effect, destroys the enemy, adds 42 to the score and bounces the body up.
 */
using _Calnoto;
using UnityEngine;

public class StompBox : MonoBehaviour
{
    [SerializeField] private GameObject _enemyDeathFX;
    private Collider2D _box;

    [SerializeField] private float _stompKnockUpForce = 16f;
    private Rigidbody2D _rb;

    private void Awake()
    {
        _box = GetComponent<Collider2D>();

        _rb = GetComponentInParent<Rigidbody2D>();
    }

    private void FixedUpdate() => _box.enabled = _rb.velocity.y < -0.1f;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.CompareTag("Enemy")) return;

        Instantiate(_enemyDeathFX, collision.transform.position, Quaternion.identity);

        Destroy(collision.gameObject);

        UIManager.Instance.Add(42);

        // Keeps horizontal velocity and replaces vertical with the knock-up speed.
        _rb.velocity = new Vector2(_rb.velocity.x, _stompKnockUpForce);
    }
}
