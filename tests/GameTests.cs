/*
 * Checks that the crane scene places its active bubbles inside fixed bounds, and that the life
 * count survives a scene change requested through the static events.
 */
using _Scripts.Crane;
using _Scripts.GameState;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the static events and the one engine world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class GameTests
    {
        [Fact]
        public void CraneShowsItsActiveBubblesAtRandomPlaces()
        {
            Game.Open("crane");
            var placer = Game.Player.GetComponent<RandomizeBubblePosition>();
            for (var i = 0; i < placer.activeBubbles; i++)
            {
                var position = placer.bubblelist[i].transform.position;
                Assert.True(placer.bubblelist[i].activeSelf);
                Assert.InRange(position.x, -4.5f, 17f);
                Assert.InRange(position.y, -4f, 7f);
                Assert.Equal(1f, position.z);
            }
            // The slot right after the active ones must stay hidden, so the list has to hold more
            // than activeBubbles entries.
            Assert.False(placer.bubblelist[placer.activeBubbles].activeSelf);
        }

        [Fact]
        public void LivesLastAcrossSceneLoads()
        {
            Game.Open("bar");
            var lives = LifeController.Instance.lives;
            LifeController.Instance.LoseLife();
            Events.SceneChangeRequested.Invoke("crane");
            // The requested load is only seen after a frame has run, so the scene check comes
            // after this call.
            Engine.RunFrame();
            Assert.Equal("crane", SceneManager.GetActiveScene().name);
            Assert.Equal(lives - 1, LifeController.Instance.lives);
        }
    }
}
