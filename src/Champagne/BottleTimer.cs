using _Scripts.GameState;
using UnityEngine;

namespace _Scripts.Champagne
{
    /// <summary>
    /// Times the champagne round: shaking ends after shakeTime seconds, aiming after aimTime more.
    /// </summary>
    public class BottleTimer : MonoBehaviour
    {
        public float shakeTime = 5f;
        public float aimTime = 5f;

        void Start()
        {
            Invoke(nameof(shakeTimeEnds), shakeTime);
            Invoke(nameof(aimTimeEnds), shakeTime + aimTime);
        }

        private void shakeTimeEnds()
        {
            Events.BottleShakeTimeFinished.Invoke();
        }

        private void aimTimeEnds()
        {
            Events.BottleAimTimeFinished.Invoke();
        }
    }
}
