/*
 * Runs a pick-the-beer round: one randomly chosen beer is the winner and the rest shake, then
 * beers are swapped in pairs on screen, and finally the player moves a highlight and picks one.
 * Static events drive the phases. BeerStartMixing starts the swaps, which Update advances frame by
 * frame through swapList, and BeerStartTimeToChoose enables input. OnMove and OnAttack are input
 * messages that act only while choosing; a correct pick raises BarWin, and a wrong one raises
 * BarLost and costs a life. After each finished swap the array entries are exchanged too, so an
 * index keeps naming a screen slot.
 */
using System.Linq;
using _Scripts.GameState;
using UnityEngine;
using UnityEngine.InputSystem;
using Random = UnityEngine.Random;

namespace _Scripts.Bar
{
    public class BarController : MonoBehaviour
    {
        
        /// <summary>
        /// Indexed by screen slot once mixing starts, because each finished swap also exchanges
        /// entries; OnMove and setRandomSwaps work with indices 0 to 5.
        /// </summary>
        public BeerController[] beerCollection;
        /// <summary>
        /// Kept as a float because it accumulates the stick's x value; it is wrapped to 0..5 in
        /// OnMove and truncated to an index in OnAttack.
        /// </summary>
        private float selectedBeer = 0f;
        bool choosingTime = false;
        int winnerBeer = 0;
        
        [Header("Shuffle Logic")]
        public Vector2[] swapList;
        private int swapIndex = 0;
        bool mixing = false;
        /// <summary>
        /// Distance moved per frame by MoveTowards, not scaled by frame time; at 0.001, a two-unit
        /// swap takes 2000 frames.
        /// </summary>
        public float swapSpeed = 0.001f;

        /// <summary>
        /// Start positions of the current pair; zero means no swap is in progress, and swapBeers
        /// resets both after each swap.
        /// </summary>
        private Vector3 origin1 = Vector3.zero;
        private Vector3 origin2 = Vector3.zero;

        private void Awake()
        {
            Events.BeerStartMixing.AddListener(startMixing);
            Events.BeerStartTimeToChoose.AddListener(startChoosing);
        }

        private void OnDestroy()
        {
            Events.BeerStartMixing.RemoveListener(startMixing);
            Events.BeerStartTimeToChoose.RemoveListener(startChoosing);
        }

        void Start()
        {
            chooseBeersToShake();
            setRandomSwaps();
        }

        private void Update()
        {
            if (!mixing)
            {
                return;
            }
            // Only one pair is animated at a time; swapIndex advances only when the current pair
            // has arrived.
            swapBeers((int)swapList[swapIndex].x,(int) swapList[swapIndex].y);
        }

        private void chooseBeersToShake()
        {
            // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can
            // win.
            winnerBeer = Random.Range(0, beerCollection.Length);
            var i = 0;
            foreach (var beer in beerCollection)
            {
                // Exactly one beer is marked winner and every other one shakes.
                beer.winner = (i== winnerBeer);
                beer.shaking = (i!= winnerBeer);
                i++;
            }
        }

        private void startChoosing()
        {
            choosingTime = true;
            // Highlights entry 0 to match selectedBeer's starting value of 0.
            beerCollection.First().selectedSprite.SetActive(true);
            beerCollection.First().selected = true;
        }

        void OnMove(InputValue inputValue)
        {
            if (!choosingTime)
            {
                return;
            }
            var moveDirection = inputValue.Get<Vector2>();
            // A right press adds 1 and a left press subtracts 1; from 5, a right press gives 6,
            // which wraps to 0, and from 0, a left press gives -1, which wraps to 5.
            selectedBeer += moveDirection.x;
            if (selectedBeer < 0f)
            {
                selectedBeer = 5f;
            }
            if (selectedBeer > 5f)
            {
                selectedBeer = 0f;
            }
            
            try
            {
                SoundController.Instance.PlaySFX("mover_selector_cerveza");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - mover_selector_cerveza");
            }

            var i = 0;
            foreach (var beer in beerCollection)
            {
                // Only the entry whose index equals selectedBeer is marked and shown.
                beer.selected = (i == selectedBeer);
                beer.selectedSprite.SetActive(i==selectedBeer);
                i++;
            }
        }

        void OnAttack(InputValue inputValue)
        {
            if (!choosingTime)
            {
                return;
            }
            // Cleared first so only one pick is accepted per round.
            choosingTime = false;
            
            try
            {
                SoundController.Instance.PlaySFX("escoger_cerveza");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - escoger_cerveza");
            }

            // Because swaps also exchange array entries, this reads the beer currently in the
            // highlighted slot.
            if (beerCollection[(int)selectedBeer].winner)
            {
                Events.BarWin.Invoke();
                try
                {
                    SoundController.Instance.PlaySFX("win_general");
                }
                catch
                {
                    Debug.Log("No se pudo reproducir el sonido - win_general");
                }

            }
            else
            {
                Events.BarLost.Invoke();

                try
                {
                    SoundController.Instance.PlaySFX("explotar_cerveza");
                }
                catch
                {
                    Debug.Log("No se pudo reproducir el sonido - explotar_cerveza");
                }
                LifeController.Instance.LoseLife();
            }
        }

        private void startMixing()
        {
            // An empty swapList leaves mixing off, so Update never indexes into it.
            mixing = swapList.Length > 0;
        }

        private void swapBeers(int firstIndex, int secondIndex)
        {
            GameObject firstBeer = beerCollection[firstIndex].gameObject;
            GameObject secondBeer = beerCollection[secondIndex].gameObject;
            // Origins are captured only on the first frame of each swap, so both beers head for
            // each other's starting positions rather than moving targets.
            if (origin1 == Vector3.zero)
            {
                origin1 = firstBeer.transform.position;
                origin2 = secondBeer.transform.position;
            }
            firstBeer.transform.position = Vector3.MoveTowards(firstBeer.transform.position, origin2, swapSpeed);
            secondBeer.transform.position = Vector3.MoveTowards(secondBeer.transform.position, origin1, swapSpeed);
            
            // Both beers cover the same distance at the same speed, so the first one's arrival
            // also marks the second's.
            if (firstBeer.transform.position == origin2)
            {
                origin1 = Vector3.zero;
                origin2 = Vector3.zero;
                sawpBeersInternalIndexPositionForAvoidUserConfision(firstIndex, secondIndex);
                swapIndex++;
                // Mixing stops once every swap in swapList has run.
                if (swapIndex == swapList.Length)
                {
                    mixing = false;
                }
            }
            
        }

        private void sawpBeersInternalIndexPositionForAvoidUserConfision(int firstIndex, int secondIndex)
        {
            (beerCollection[firstIndex], beerCollection[secondIndex])
                = (beerCollection[secondIndex], beerCollection[firstIndex]);
        }

        private void setRandomSwaps()
        {
            // Each pair holds two different indices in 0..5; an equal draw is rerolled, and a pair
            // may repeat an earlier one. Values are stored as floats and cast back to int in
            // Update.
            for(int i =0; i<swapList.Length; i++)
            {
                var first =0;
                var second = 0;
                do
                {
                    first = Random.Range(0, 6);
                    second = Random.Range(0, 6);
                }while(first == second);
                swapList[i] = new Vector2(first,second);
            }
        }
    }
}
