/*
 * Static events that link the minigames: timers raise the phase events, rounds raise win, lost and
 * prize events, and SceneChangeRequested carries a scene name for SceneController, with "" meaning
 * the next scene in build order. Being static, they keep their listeners across scene loads until
 * those listeners are removed.
 */
using UnityEngine.Events;

namespace _Scripts.GameState
{
    /// <summary>
    /// The events that the minigames raise and listen to.
    /// </summary>
    public static class Events
    {
        public static readonly UnityEvent BeerStartShaking = new UnityEvent();
        public static readonly UnityEvent BeerStartMixing = new UnityEvent();
        public static readonly UnityEvent BeerStartTimeToChoose = new UnityEvent();
        public static readonly UnityEvent BarWin = new UnityEvent();
        public static readonly UnityEvent BarLost = new UnityEvent();
        public static readonly UnityEvent BottleShakeTimeFinished = new UnityEvent();
        public static readonly UnityEvent BottleAimTimeFinished = new UnityEvent();
        public static readonly UnityEvent BottlePrizeHit = new UnityEvent();
        public static readonly UnityEvent ChampagneLost = new UnityEvent();
        public static readonly UnityEvent<string> SceneChangeRequested = new UnityEvent<string>();
    }
}
