/*
 * Makes a non-winning beer wobble around the spot where it stood when shaking began. setBubbleizer
 * picks a new random offset every repeatRate seconds, and Update eases the beer toward rest
 * position plus that offset each frame. Shaking runs from BeerStartShaking until BeerStartMixing.
 * The winner, read from the BeerController on the same object, never moves.
 */
using _Scripts.GameState;
using UnityEngine;

namespace _Scripts.Bar
{
    public class shakeizator : MonoBehaviour
    {
        public BeerController bc;
        [Range(0f,0.5f)]
        public float repeatRate;
        /// <summary>
        /// Current target offset from restPosition, refreshed by setBubbleizer.
        /// </summary>
        Vector2 shakeizer = Vector2.zero;
        Vector3 restPosition = Vector3.zero;

        [Range(1f, 2f)]
        public float minXoffset;
        [Range(2f, 4f)]
        public float maxXoffset;
        [Range(1f, 2f)]
        public float minYoffset;
        [Range(2f, 4f)]
        public float maxYoffset;

        private bool shaking = false;
        void Start()
        {
            // Replaces any inspector value with the BeerController on this same object; Update
            // reads its winner flag.
            bc = gameObject.GetComponent<BeerController>();
            InvokeRepeating("setBubbleizer", 0f, repeatRate);
        }

        private void Awake()
        {
            Events.BeerStartShaking.AddListener(startShaking);
            Events.BeerStartMixing.AddListener(stopShaking);
        }

        private void OnDestroy()
        {
            Events.BeerStartShaking.RemoveListener(startShaking);
            Events.BeerStartMixing.RemoveListener(stopShaking);
        }

        // Update is called once per frame
        void Update()
        {
            if (bc.winner)
            {
                return;
            }

            if (!shaking)
            {
                return;
            }

            var x = restPosition.x + shakeizer.x;
            var y = restPosition.y + shakeizer.y;
            var origin = gameObject.transform.position;
            var destination = new Vector3(x, y, gameObject.transform.position.z);
            // Lerp by deltaTime moves only a fraction of the way each frame, giving a wobble around
            // the rest position rather than a jump.
            gameObject.transform.position = Vector3.Lerp(origin, destination, Time.deltaTime);
        }


        private void setBubbleizer()
        {
            // Magnitude lies between the min and max offsets with a random sign; with min 1 and
            // max 3, x lands in -3..-1 or 1..3.
            var tempX = UnityEngine.Random.Range(minXoffset, maxXoffset);
            var negativeOrPositive = UnityEngine.Random.Range(0, 2);
            if (negativeOrPositive == 1)
            {
                tempX *= -1;
            }
            shakeizer.x = tempX;
            var tempY = UnityEngine.Random.Range(minYoffset, maxYoffset);
            negativeOrPositive = UnityEngine.Random.Range(0, 2);
            if (negativeOrPositive == 1)
            {
                tempY *= -1;
            }
            shakeizer.y = tempY;
        }
        

        private void startShaking()
        {
            // Taken when shaking starts, so offsets are relative to where the beer stood at that
            // moment.
            restPosition = gameObject.transform.position;
            shaking = true;
        }

        private void stopShaking()
        {
            shaking = false;
        }
    }
}
