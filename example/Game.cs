/*
 * Builds each minigame scene in code when it loads, filling the fields of the game's scripts, and
 * turns text commands into input messages, waits and cork contacts. Open makes the sound, lives
 * and scene objects on its first call and hooks build to sceneLoaded. Player is therefore replaced
 * on every load, including loads that a minigame asks SceneController for. Command reads Player,
 * so Open must have loaded a known scene first. Open runs one frame so that the load, the build
 * and the new scene's Start calls all happen before it returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _Scripts.Bar;
using _Scripts.Champagne;
using _Scripts.Crane;
using _Scripts.GameState;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Does the engine's part: builds each scene from the game's scripts when it is loaded, and
    /// hands the player's input and the cork's contacts to them.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// PlaySFX looks clips up by name with First, so every name the scripts play must be in
        /// this list or the call throws.
        /// </summary>
        static readonly string[] sounds =
        {
            "agitar_botella", "mover_selector_cerveza", "escoger_cerveza", "win_general", "explotar_cerveza",
            "descorchar_corcho", "hit_target", "fallo_corcho"
        };

        /// <summary>
        /// Maps the direction commands to OnMove vectors; "release" sends a zero vector.
        /// </summary>
        static readonly Dictionary<string, Vector2> stick = new()
        {
            ["left"] = new Vector2(-1f, 0f), ["right"] = new Vector2(1f, 0f), ["up"] = new Vector2(0f, 1f),
            ["down"] = new Vector2(0f, -1f), ["release"] = Vector2.zero
        };

        /// <summary>
        /// Stays null until the first Open, which marks that the game-wide objects already exist;
        /// later Opens, such as one per test, only load a scene.
        /// </summary>
        static SceneController sceneFlow;

        /// <summary>
        /// The object that gets the player's input in the scene loaded; null for an unknown scene.
        /// </summary>
        public static GameObject Player;

        /// <summary>
        /// Makes the game-wide objects once, then loads the scene (the first in build order when
        /// none is named) and starts it.
        /// </summary>
        public static void Open(string scene)
        {
            // The handler is added only on the first call, so build runs once per load and not
            // once per Open.
            if (sceneFlow == null)
            {
                var sound = new GameObject("sound");
                var soundController = sound.AddComponent<SoundController>();
                soundController.sfxSource = sound.AddComponent<AudioSource>();
                // Each clip is one sample long, because only its name is used to find it.
                soundController.clips = sounds.Select(name => AudioClip.Create(name, 1, 1, 44100, false)).ToArray();
                new GameObject("lives").AddComponent<LifeController>();
                sceneFlow = new GameObject("scenes").AddComponent<SceneController>();
                // Unknown scenes set Player to null, which Program reports with its usage line.
                SceneManager.sceneLoaded += (loaded, mode) => Player = build(loaded.name);
            }
            // With no scene named, the first in build order is loaded, which is "bar" with
            // SceneController's default order.
            SceneManager.LoadScene(scene ?? sceneFlow.buildOrder[0]);
            Engine.RunFrame();
        }

        /// <summary>
        /// Runs one command, then one frame; false for a command it doesn't know.
        /// </summary>
        public static bool Command(string line)
        {
            // A blank line gives no words, so word is "" and matches no command, giving false.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var word = words.FirstOrDefault() ?? "";
            var argument = words.ElementAtOrDefault(1);
            // Null outside the champagne scene, which makes "hit" fail there.
            var bottle = Player.GetComponent<BottleController>();
            if (stick.TryGetValue(word, out var direction))
            {
                Player.SendMessage("OnMove", new InputValue(direction));
            }
            else if (word == "fire")
            {
                Player.SendMessage("OnAttack", new InputValue(1f));
            }
            else if (word == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            {
                // Runs about seconds / deltaTime frames, for example about 300 for "wait 6" at
                // 0.02 s. A non-number fails TryParse and gives false; zero or a negative value
                // runs no frames here.
                for (var frame = 0; frame < seconds / Time.deltaTime; frame++)
                {
                    Engine.RunFrame();
                }
            }
            else if (word == "hit" && bottle != null && GameObject.FindWithTag(argument) is { } target)
            {
                // Stands in for physics by handing the contact straight to the cork's scripts. The
                // cork starts hidden, and SendMessage skips inactive objects, so a hit before the
                // shot does nothing but still returns true.
                bottle.movingCorcho.SendMessage("OnCollisionEnter2D", new Collision2D(target));
            }
            else
            {
                return false;
            }
            // Every accepted command ends with one frame, so Update and Invoke timers react to it
            // before the scene is shown.
            Engine.RunFrame();
            return true;
        }

        /// <summary>
        /// Returns the object that should get the player's input for the loaded scene.
        /// </summary>
        static GameObject build(string scene)
        {
            return scene switch
            {
                "bar" => bar(),
                "champagne" => champagne(),
                "crane" => crane(),
                _ => null
            };
        }

        /// <summary>
        /// Six beers 2 apart on x = 2i − 5, so they stand at −5, −3, −1, 1, 3, 5; their marker
        /// children start hidden.
        /// </summary>
        static GameObject bar()
        {
            var beers = new BeerController[6];
            for (var i = 0; i < beers.Length; i++)
            {
                var beer = new GameObject("beer" + i);
                beer.transform.position = new Vector3(2f * i - 5f, -1f, 0f);
                beers[i] = beer.AddComponent<BeerController>();
                beers[i].explosionSign = child(beer, "explosionSign", false);
                beers[i].chapaOpen = child(beer, "chapaOpen", false);
                beers[i].selectedSprite = child(beer, "selectedSprite", false);
                var shaker = beer.AddComponent<shakeizator>();
                shaker.repeatRate = 0.1f;
                (shaker.minXoffset, shaker.maxXoffset, shaker.minYoffset, shaker.maxYoffset) = (1f, 2f, 1f, 2f);
            }
            var bar = new GameObject("bar");
            var controller = bar.AddComponent<BarController>();
            controller.beerCollection = beers;
            // Six entries; the tests expect each to be a pair of different beer indices from 0 to
            // 5.
            controller.swapList = new Vector2[6];
            controller.swapSpeed = 0.5f;
            var timer = bar.AddComponent<BarTimer>();
            (timer.shakingTime, timer.mixingTime) = (1.5f, 4f);
            return bar;
        }

        static GameObject champagne()
        {
            var bottle = new GameObject("bottle");
            bottle.transform.position = new Vector3(-6f, -2f, 0f);
            // The body lets Program print the bottle's turn.
            bottle.AddComponent<Rigidbody2D>();
            var instructions = new GameObject("instructions");
            instructions.SetActive(false);
            var controller = bottle.AddComponent<BottleController>();
            // Only bottleMiddle and frozenCorcho start shown. movingCorcho gets its own body and
            // collision script and stays hidden until it is shot.
            controller.bottleMiddle = child(bottle, "bottleMiddle", true);
            controller.bottleBack = child(bottle, "bottleBack", false);
            controller.bottleFront = child(bottle, "bottleFront", false);
            controller.frozenCorcho = child(bottle, "frozenCorcho", true);
            controller.movingCorcho = child(bottle, "movingCorcho", false);
            controller.movingCorcho.AddComponent<Rigidbody2D>();
            controller.movingCorcho.AddComponent<MovingCorchoCollisionController>();
            controller.instructionsPanel = instructions;
            controller.textoShake = child(instructions, "textoShake", false);
            controller.textoAim = child(instructions, "textoAim", false);
            (controller.bottleRotationSpeed, controller.shootingForce) = (3f, 10f);
            // The four tagged targets that "hit" finds by tag; the object names are the lowercase
            // tags.
            foreach (var (tag, x, y) in new[] { ("Bear", 4f, 3f), ("Penguin", 8f, 3f), ("Edge", 12f, 0f), ("Table", 0f, -4f) })
            {
                new GameObject(tag.ToLowerInvariant()) { tag = tag }.transform.position = new Vector3(x, y, 0f);
            }
            var timer = bottle.AddComponent<BottleTimer>();
            (timer.shakeTime, timer.aimTime) = (3f, 3f);
            return bottle;
        }

        static GameObject crane()
        {
            var crane = new GameObject("crane");
            // Eight bubbles, all made inactive, with activeBubbles set to 6 of them.
            var bubbles = new GameObject[8];
            for (var i = 0; i < bubbles.Length; i++)
            {
                bubbles[i] = new GameObject("bubble" + i);
                bubbles[i].SetActive(false);
            }
            var placer = crane.AddComponent<RandomizeBubblePosition>();
            placer.bubblelist = bubbles;
            placer.activeBubbles = 6;
            return crane;
        }

        /// <summary>
        /// A child made with shown false is inactive, so SendMessage skips it and Program does not
        /// list it among the shown parts.
        /// </summary>
        static GameObject child(GameObject parent, string name, bool shown)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            child.SetActive(shown);
            return child;
        }
    }
}
