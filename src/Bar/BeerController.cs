/*
 * Holds one beer's state flags and sprite objects, and reacts to the bar's static events.
 * BarController sets winner, shaking and selected. On BarWin or BarLost every beer receives the
 * call, but only the selected one shows the open cap or the explosion. Each instance plays the
 * shaking sound when BeerStartShaking fires.
 */
using _Scripts.GameState;
using UnityEngine;

namespace _Scripts.Bar
{
    
    public class BeerController : MonoBehaviour
    {
        public bool shaking = false;
        public bool winner = false;
        public bool selected = false;
        public GameObject spriteSign;
        public GameObject explosionSign;
        public GameObject chapaOpen;
        public GameObject quietStprite;
        public GameObject selectedSprite;
        
        
        private void Awake()
        {
            Events.BeerStartShaking.AddListener(startShaking);
            Events.BeerStartMixing.AddListener(startMixing);
            Events.BarWin.AddListener(win);
            Events.BarLost.AddListener(explode);
        }

        private void OnDestroy()
        {
            Events.BeerStartShaking.RemoveListener(startShaking);
            Events.BeerStartMixing.RemoveListener(startMixing);
            Events.BarWin.RemoveListener(win);
            Events.BarLost.RemoveListener(explode);
        }

        private void startShaking()
        {
            try
            {
                SoundController.Instance.PlaySFX("agitar_botella");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - agitar_botella");
            }
        }

        private void startMixing()
        {
        }

        private void explode()
        {
            // BarLost reaches every beer, so this guard limits the explosion to the picked one.
            if (selected)
            {
                explosionSign.SetActive(true);
                chapaOpen.SetActive(true);
                selectedSprite.SetActive(false);
            }
        }

        private void win()
        {
            if (selected)
            {
                chapaOpen.SetActive(true);
            }
            else
            {
                explosionSign.SetActive(false);
                selectedSprite.SetActive(false);
            }
            // Every beer runs this, so the scene change is requested once per beer instance.
            Events.SceneChangeRequested.Invoke("");
        }
    }
}
