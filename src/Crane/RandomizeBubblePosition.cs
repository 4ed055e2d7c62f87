/*
 * Places and shows the first activeBubbles bubbles at random points, once at Start.
 */
using UnityEngine;

namespace _Scripts.Crane
{
    public class RandomizeBubblePosition : MonoBehaviour
    {
        public GameObject[] bubblelist;
        [Range(5, 10)]
        public int activeBubbles = 6;
        private float x;
        private float y;

        void Start()
        {
            // bubblelist needs at least activeBubbles entries; x falls in -4.5..17 and y in -4..7.
            for (int j = 0; j < activeBubbles; j++)
            {
                x = Random.Range(-4.5f, 17f);
                y = Random.Range(-4f, 7f);
                bubblelist[j].transform.position = new Vector3(x, y, 1f);
                bubblelist[j].SetActive(true);
            }
        }

    }
}
