using UnityEngine;

namespace _Scripts.GameState
{
    /// <summary>
    /// Holds the lives left; one instance lasts across scene loads.
    /// </summary>
    public class LifeController : MonoBehaviour
    {
        public static LifeController Instance;
        public int lives = 3;

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void LoseLife()
        {
            lives--;
        }
    }
}
