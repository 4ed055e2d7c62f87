/*
 * xUnit tests that play the bar minigame through Game's commands and check the beers' flags,
 * positions and shown parts. Each test opens the bar scene again, but the game-wide objects are
 * made only once, so lives carry over between tests. For that reason the tests compare lives
 * before and after rather than fixed values. Their timing relies on Game's bar setup, with 1.5 s
 * of shaking and 4 s of mixing, so "wait 6" lands in choosing time.
 */
using System;
using System.Linq;
using _Scripts.Bar;
using _Scripts.GameState;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class BarTests
    {
        static BarController open()
        {
            Game.Open("bar");
            return Game.Player.GetComponent<BarController>();
        }

        static Vector3[] positions(BarController bar) => bar.beerCollection.Select(beer => beer.transform.position).ToArray();

        static BeerController[] selected(BarController bar) => bar.beerCollection.Where(beer => beer.selectedSprite.activeSelf).ToArray();

        /// <summary>
        /// Waits until choosing time, moves the selector to the first beer wanted and fires.
        /// </summary>
        static BeerController pick(BarController bar, Func<BeerController, bool> wanted)
        {
            Game.Command("wait 6");
            // The selector starts on beer 0, so "chosen" presses of right reach the wanted beer.
            // If no beer matches, the index is −1 and the final lookup throws.
            var chosen = Array.FindIndex(bar.beerCollection, beer => wanted(beer));
            for (var i = 0; i < chosen; i++)
            {
                Game.Command("right");
            }
            Game.Command("fire");
            return bar.beerCollection[chosen];
        }

        [Fact]
        public void OneUnshakenWinnerAndSwapsOfTwoDifferentSlots()
        {
            var bar = open();
            Assert.Single(bar.beerCollection, beer => beer.winner);
            // Exactly the winner is the one beer not shaking.
            Assert.All(bar.beerCollection, beer => Assert.NotEqual(beer.winner, beer.shaking));
            Assert.All(bar.swapList, swap =>
            {
                Assert.NotEqual(swap.x, swap.y);
                Assert.InRange(swap.x, 0f, 5f);
                Assert.InRange(swap.y, 0f, 5f);
            });
        }

        [Fact]
        public void ShakingBeersWobbleUntilMixingWhileTheWinnerStaysPut()
        {
            var bar = open();
            var before = positions(bar);
            Game.Command("wait 1");
            var after = positions(bar);
            for (var i = 0; i < before.Length; i++)
            {
                // Vector3 == allows 0.00001 of difference. After 1 s the winner has not moved and
                // every shaking beer has.
                Assert.Equal(bar.beerCollection[i].winner, before[i] == after[i]);
            }
            // By 6 s mixing is over, so one more second leaves every beer where it was.
            Game.Command("wait 5");
            var settled = positions(bar);
            Game.Command("wait 1");
            Assert.Equal(settled, positions(bar));
        }

        [Fact]
        public void MixingKeepsEachSlotAtItsPlace()
        {
            var bar = open();
            Vector3[] slots = null;
            var winner = bar.beerCollection.Single(beer => beer.winner);
            // Captures positions at the moment mixing starts, so the check shows that each index
            // ends mixing on the spot it began on.
            void capture() => slots = positions(bar);
            Events.BeerStartMixing.AddListener(capture);
            Game.Command("wait 6");
            Events.BeerStartMixing.RemoveListener(capture);
            Assert.Equal(slots, positions(bar));
            Assert.Same(winner, bar.beerCollection.Single(beer => beer.winner));
        }

        [Fact]
        public void SelectorStartsOnBeerZeroAndWraps()
        {
            var bar = open();
            // Before choosing time, moving does not select any beer.
            Game.Command("left");
            Assert.Empty(selected(bar));
            Game.Command("wait 6");
            Assert.Equal(new[] { bar.beerCollection[0] }, selected(bar));
            Game.Command("left");
            Assert.Equal(new[] { bar.beerCollection[5] }, selected(bar));
            Game.Command("right");
            Assert.Equal(new[] { bar.beerCollection[0] }, selected(bar));
        }

        [Fact]
        public void PickingTheWinnerOpensItAndLoadsTheNextMinigame()
        {
            var bar = open();
            var lives = LifeController.Instance.lives;
            var winner = pick(bar, beer => beer.winner);
            Assert.True(winner.chapaOpen.activeSelf);
            Assert.All(bar.beerCollection.Where(beer => beer != winner), beer =>
                Assert.False(beer.selectedSprite.activeSelf || beer.explosionSign.activeSelf));
            // The next scene is already active because the frame that "fire" runs carries out the
            // load.
            Assert.Equal("champagne", SceneManager.GetActiveScene().name);
            Assert.Equal(lives, LifeController.Instance.lives);
        }

        [Fact]
        public void PickingAnotherBeerExplodesItAndCostsALife()
        {
            var bar = open();
            var lives = LifeController.Instance.lives;
            var loser = pick(bar, beer => !beer.winner);
            Assert.True(loser.explosionSign.activeSelf && loser.chapaOpen.activeSelf);
            Assert.False(loser.selectedSprite.activeSelf);
            Assert.Equal(lives - 1, LifeController.Instance.lives);
            // A second shot after losing costs no further life.
            Game.Command("fire");
            Assert.Equal(lives - 1, LifeController.Instance.lives);
        }
    }
}
