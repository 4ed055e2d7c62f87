using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace _Scripts.GameState
{
    /// <summary>
    /// Loads the scene that a minigame asks for; an empty name means the next one in build order.
    /// </summary>
    public class SceneController : MonoBehaviour
    {
        public string[] buildOrder = { "bar", "champagne", "crane" };

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            Events.SceneChangeRequested.AddListener(changeScene);
        }

        private void OnDestroy()
        {
            Events.SceneChangeRequested.RemoveListener(changeScene);
        }

        private void changeScene(string sceneName)
        {
            if (sceneName == "")
            {
                var current = Array.IndexOf(buildOrder, SceneManager.GetActiveScene().name);
                sceneName = buildOrder[(current + 1) % buildOrder.Length];
            }
            SceneManager.LoadScene(sceneName);
        }
    }
}
