/*
 * Drives the champagne scene through text commands and checks its shake, aim and fire phases
 * against the bottle controller's fields, the shared life count and the active scene. Every test
 * starts from open, which loads the scene and returns the player's controller. The shake helper
 * issues alternating down and up commands, so each command in it is one change of direction. The
 * tests read targetShakes from the controller instead of fixing a count, and use wait commands to
 * let the timed phases run.
 */
using _Scripts.Champagne;
using _Scripts.GameState;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class ChampagneTests
    {
        static BottleController open()
        {
            Game.Open("champagne");
            return Game.Player.GetComponent<BottleController>();
        }

        /// <summary>
        /// Alternates the stick down and up for that many changes of direction.
        /// </summary>
        static void shake(int changes)
        {
            for (var i = 0; i < changes; i++)
            {
                Game.Command(i % 2 == 0 ? "down" : "up");
            }
        }

        /// <summary>
        /// The moving cork's body; its gravityScale and velocity are what tell a failed drop from a
        /// fired shot.
        /// </summary>
        static Rigidbody2D cork(BottleController bottle) => bottle.movingCorcho.GetComponent<Rigidbody2D>();

        [Fact]
        public void EachChangeOfDirectionCountsOneShake()
        {
            var bottle = open();
            var lives = LifeController.Instance.lives;
            // The target is only known to lie in this range, so every count below is built from
            // targetShakes.
            Assert.InRange(bottle.targetShakes, 5, 19);
            Game.Command("up");
            Assert.True(bottle.instructionsPanel.activeSelf && bottle.textoShake.activeSelf);
            Assert.True(bottle.bottleFront.activeSelf && !bottle.bottleBack.activeSelf && !bottle.bottleMiddle.activeSelf);
            var sound = SoundController.Instance.sfxSource;
            Assert.True(sound.clip.name == "agitar_botella" && sound.loop && sound.isPlaying);
            Game.Command("down");
            Assert.True(bottle.bottleBack.activeSelf && !bottle.bottleFront.activeSelf);
            // A repeated down is no change of direction, so it adds nothing to the count.
            Game.Command("down");
            // The first down of these is held as well: one change fewer than the target in all.
            shake(bottle.targetShakes - 2);
            // Falling one change short means the phase ends as a fail: the cork gets gravityOnfail
            // and one life is lost.
            Game.Command("wait 6");
            Assert.Equal(bottle.gravityOnfail, cork(bottle).gravityScale);
            Assert.Equal(lives - 1, LifeController.Instance.lives);
        }

        [Fact]
        public void AimingTurnsTheBottleWithinZeroToNinety()
        {
            var bottle = open();
            var body = bottle.GetComponent<Rigidbody2D>();
            // Two changes are below the lowest possible target, yet after the wait the bottle
            // still reaches aiming.
            shake(2);
            Game.Command("wait 3");
            Assert.True(bottle.bottleMiddle.activeSelf && !bottle.bottleBack.activeSelf && !bottle.bottleFront.activeSelf);
            Assert.False(SoundController.Instance.sfxSource.isPlaying);
            Assert.True(bottle.textoAim.activeSelf && !bottle.textoShake.activeSelf);
            Game.Command("left");
            // One left command turns the body by exactly one step of bottleRotationSpeed from 0.
            Assert.Equal(bottle.bottleRotationSpeed, body.rotation);
            Game.Command("wait 1");
            // After a second of holding left the angle stops at 90, and holding right brings it
            // back down to 0.
            Assert.Equal(90f, body.rotation);
            Game.Command("right");
            Game.Command("wait 1");
            Assert.Equal(0f, body.rotation);
        }

        [Fact]
        public void EnoughShakesFireTheCorkAlongItsTurn()
        {
            var bottle = open();
            var lives = LifeController.Instance.lives;
            shake(bottle.targetShakes);
            Game.Command("wait 3");
            Game.Command("left");
            Game.Command("release");
            Game.Command("wait 3");
            var corchoRb = cork(bottle);
            Assert.True(bottle.movingCorcho.activeSelf && !bottle.frozenCorcho.activeSelf && !bottle.instructionsPanel.activeSelf);
            // Turning left tilts the cork's right axis upward, so the shot climbs.
            Assert.True(corchoRb.transform.right.y > 0f);
            // Both sides are cast to Vector3 so Assert.Equal compares values of the same type.
            Assert.Equal((Vector3)(corchoRb.transform.right * bottle.shootingForce), (Vector3)corchoRb.linearVelocity);
            // A gravity scale of 1, not gravityOnfail, marks a real shot, and no life is taken.
            Assert.Equal(1f, corchoRb.gravityScale);
            Assert.Equal(lives, LifeController.Instance.lives);
        }

        [Fact]
        public void CorkCostsALifeOnTheTableAndWinsOnAPrize()
        {
            var bottle = open();
            var lives = LifeController.Instance.lives;
            shake(bottle.targetShakes);
            Game.Command("wait 6");
            // Landing on the table costs one life and keeps the player in the champagne scene.
            Game.Command("hit Table");
            Assert.Equal(lives - 1, LifeController.Instance.lives);
            Assert.Equal("champagne", SceneManager.GetActiveScene().name);

            // The scene is reopened so the second shot starts from a fresh controller.
            bottle = open();
            shake(bottle.targetShakes);
            Game.Command("wait 6");
            Game.Command("hit Bear");
            // A prize hit stops the cork dead and moves on to the crane scene.
            Assert.Equal(Vector3.zero, (Vector3)cork(bottle).linearVelocity);
            Assert.Equal("crane", SceneManager.GetActiveScene().name);
        }
    }
}
