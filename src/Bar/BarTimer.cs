using _Scripts.GameState;
using UnityEngine;

namespace _Scripts.Bar
{
    /// <summary>
    /// Runs the bar round's phases: shaking from the start, mixing after shakingTime seconds, then
    /// choosing after mixingTime more.
    /// </summary>
    public class BarTimer : MonoBehaviour
    {
        public float shakingTime = 3f;
        public float mixingTime = 5f;

        void Start()
        {
            Events.BeerStartShaking.Invoke();
            Invoke(nameof(startMixing), shakingTime);
            Invoke(nameof(startChoosing), shakingTime + mixingTime);
        }

        private void startMixing()
        {
            Events.BeerStartMixing.Invoke();
        }

        private void startChoosing()
        {
            Events.BeerStartTimeToChoose.Invoke();
        }
    }
}
