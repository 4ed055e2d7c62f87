/*
 * Turns the moving cork's collisions into round results: a Bear- or Penguin-tagged object raises
 * BottlePrizeHit, and an Edge or Table raises ChampagneLost.
 */
using UnityEngine;

namespace _Scripts.Champagne
{
    public class MovingCorchoCollisionController : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D other)
        {
            Debug.Log("COLISION!!!");
            if (other.gameObject.CompareTag("Bear") || other.gameObject.CompareTag("Penguin"))
            {
                Debug.Log("WIN!!!");
                GameState.Events.BottlePrizeHit.Invoke();
            }

            // Other tags are ignored.
            if (other.gameObject.CompareTag("Edge") || other.gameObject.CompareTag("Table"))
            {
                Debug.Log("LOSE!!!");
                GameState.Events.ChampagneLost.Invoke();
            }
        }
    }
    
}
