/*
 * A trigger that reloads the current scene when the player enters and, if enabled, destroys any
 * other object that enters.
 */
using _Calnoto;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class KillZone2D : MonoBehaviour
{
    [SerializeField] private bool _destroyOtherObjects;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            LevelManager.Instance.RestartCurrent();
        else if (_destroyOtherObjects)
            Destroy(other.gameObject);
    }
}
