/*
 * Singleton that finds or creates the player. In Awake, it looks for an object tagged Player and,
 * if none is found, instantiates the player prefab, logging an error and leaving Player null when
 * no prefab is set.
 */
using UnityEngine;

namespace _Calnoto
{
    public class PlayerManager : MonoSingleton<PlayerManager>
    {
        [SerializeField] private GameObject _playerPrefab;

        public GameObject Player { get; set; }

        protected override void Awake()
        {
            base.Awake();

            Player = CheckForPlayerInScene();

            if (!Player) Player = CreatePlayer();
        }

        private GameObject CheckForPlayerInScene() => GameObject.FindGameObjectWithTag("Player");

        private GameObject CreatePlayer()
        {
            if (_playerPrefab)
                return Player = Instantiate(_playerPrefab);

            Debug.LogError("No Player Prefab attached to the PlayerManager. Unable to create the player");
            return null;
        }

        private void DisablePlayer()
        {
        }

        private void EnablePlayer()
        {
        }
    }
}
