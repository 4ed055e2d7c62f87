/*
 * Runs the champagne round in three phases. In the shake phase, vertical input flips the bottle
 * between back and front sprites, and each change of direction counts as one shake.
 * BottleShakeTimeFinished switches to the aim phase, where horizontal input tilts the bottle's
 * Rigidbody2D between 0 and 90 degrees. BottleAimTimeFinished swaps the frozen cork for a physics
 * cork and fires it: normally if enough shakes were made, otherwise with extra gravity and an
 * immediate ChampagneLost. BottlePrizeHit holds the cork still and requests a scene change;
 * ChampagneLost stops the cork and costs a life.
 */
using _Scripts.GameState;
using UnityEngine;
using UnityEngine.InputSystem;

namespace _Scripts.Champagne
{
    public class BottleController : MonoBehaviour
    { 

        [Header("Bottle")]
        public GameObject bottleMiddle;
        public GameObject bottleBack;
        public GameObject bottleFront;
        private Rigidbody2D bottleRb;
        float bottleRotation;
        float bottleShake;
        bool isShaking = false;
        [Header("Corcho")]
        [Range(4f,10f)]
        public float gravityOnfail = 4f;
        public GameObject frozenCorcho;
        public GameObject movingCorcho;
        private Rigidbody2D corchoRb;
        /// <summary>
        /// Starts true, so the shake phase is active from the first frame; phases change only
        /// through the timer events.
        /// </summary>
        bool shakeTime = true;
        bool finished = false;

        [Header("Physics")] 
        public float bottleRotationSpeed = 1f;
        public float shootingForce = 1f;
        
        [Header("Logic")] 
        public int targetShakes = 0;
        /// <summary>
        /// Last vertical direction that counted as a shake; starting at 0 lets the first press in
        /// either direction count.
        /// </summary>
        private float lastShake = 0f;
        private float shakes = 0f;
        bool aimTime = false;

        [Header("UI")]
        public GameObject instructionsPanel;
        public GameObject textoShake;
        public GameObject textoAim;
        

        private void Awake()
        {
            Events.BottleShakeTimeFinished.AddListener(ShakeTimeEnds);
            Events.BottleAimTimeFinished.AddListener(AimTimeEnds);
            Events.BottlePrizeHit.AddListener(BottlePrizeHit);
            Events.ChampagneLost.AddListener(GameLost);
        }

        private void OnDestroy()
        {
            Events.BottleShakeTimeFinished.RemoveListener(ShakeTimeEnds);
            Events.BottleAimTimeFinished.RemoveListener(AimTimeEnds);
            Events.BottlePrizeHit.RemoveListener(BottlePrizeHit);
            Events.ChampagneLost.RemoveListener(GameLost);
        }

        void Start()
        {
            bottleRb = GetComponent<Rigidbody2D>();
            corchoRb = movingCorcho.GetComponent<Rigidbody2D>();
            randomizeTargetShakes();
            instructionsPanel.SetActive(true);
        }

        void randomizeTargetShakes()
        {
            if (targetShakes == 0)
            {
                // Integer Range excludes the upper bound, so the target is 5 to 19 shakes.
                targetShakes = UnityEngine.Random.Range(5,20);
            }
        }

        void FixedUpdate()
        {
            textoShake.SetActive(shakeTime);
            textoAim.SetActive(aimTime);
            
            if (shakeTime)
            {
                // Only exact -1 and 1 match, so a neutral stick or a partial tilt leaves the
                // sprites and the count unchanged.
                switch (bottleShake)
                {
                    case -1:
                        bottleMiddle.SetActive(false);
                        bottleBack.SetActive(true);
                        bottleFront.SetActive(false);
                        shake();
                        break;
                    case 1:
                        bottleMiddle.SetActive(false);
                        bottleBack.SetActive(false);
                        bottleFront.SetActive(true);
                        shake();
                        break;
                }
            }

            if (aimTime)
            {
                // Right input lowers the rotation and left input raises it; with speed 1 and x =
                // 1, the bottle turns 1 degree per physics step until clamped at 0. The stored
                // value keeps applying every step until another OnMove replaces it.
                bottleRb.rotation -= bottleRotation * bottleRotationSpeed;

                if (bottleRb.rotation <0f)
                {
                    bottleRb.rotation = 0f;
                }

                if (bottleRb.rotation >90f)
                {
                    bottleRb.rotation = 90f;
                }
            }

            // After a hit, the cork's velocity is zeroed every physics step so it stays where it
            // struck.
            if (finished)
            {
                StopCorcho();
            }
        }

        void shake()
        {
            // Counts changes of direction, not frames: up, down, up gives 3 shakes, and holding up
            // gives 1. Up, release, up also gives 1, because a release never reaches shake.
            if (lastShake == bottleShake)
            {
                return;
            }

            lastShake = bottleShake;
            shakes++;
            
            // Starts the shaking sound only on the first counted shake of the phase.
            if (!isShaking)
            {
                try
                {
                    SoundController.Instance.PlaySFX("agitar_botella", true);
                }
                catch
                {
                    Debug.Log("No se pudo reproducir el sonido - agitar_botella");
                }
            }

            isShaking = true;
        }

        void OnMove(InputValue inputValue)
        {
            var moveDirection = inputValue.Get<Vector2>();

            if (shakeTime)
            {
                bottleShake = moveDirection.y;
            }
            if (aimTime)
            {
                bottleRotation = moveDirection.x;
            }
            
        }

        void ShakeTimeEnds()
        {
            Debug.Log("Evento ShakeTimeEnds recibido en BottleController.");
            shakeTime = false;
            aimTime = true;
            // Resets to the upright middle sprite, whichever tilt sprite was showing when time ran
            // out.
            bottleMiddle.SetActive(true);
            bottleBack.SetActive(false);
            bottleFront.SetActive(false);
            
            try
            {
                SoundController.Instance.StopSFX();
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - StopSFX");
            }

            
        }
        void AimTimeEnds()
        {
            aimTime = false;
            frozenCorcho.SetActive(false);
            movingCorcho.SetActive(true);
            
            if (instructionsPanel != null)
            {
                instructionsPanel.SetActive(false);
            }
            
            try
            {
                SoundController.Instance.PlaySFX("descorchar_corcho");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - descorchar_corcho");
            }


            // Checked once, at release, against the count from the whole shake phase.
            if (shakes >= targetShakes)
            {
                Shoot();
            }
            else
            {
                FailShoot();
                Events.ChampagneLost.Invoke();
            }
        }

        void Shoot()
        {
           
            // Force is applied along the cork's own x axis.
            corchoRb.AddForce(corchoRb.transform.right * shootingForce);
        }

        void FailShoot()
        {
            // A higher gravity scale makes the failed cork fall sooner.
            corchoRb.gravityScale = gravityOnfail;
            corchoRb.AddForce(corchoRb.transform.right * shootingForce);

        }

        void BottlePrizeHit()
        {
            finished = true;
            try
            {
                SoundController.Instance.PlaySFX("hit_target");
                SoundController.Instance.PlaySFX("win_general");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido - hit_target");
            }
            Events.SceneChangeRequested.Invoke("");
            
        }
        void GameLost()
        {
            corchoRb.linearVelocity = Vector2.zero;
            Debug.Log("Champagne Lost!!!");
            
            try
            {
                // If LoseLife throws, the sound call after it is skipped as well.
                LifeController.Instance.LoseLife();
                SoundController.Instance.PlaySFX("fallo_corcho");
            }
            catch
            {
                Debug.Log("No se pudo reproducir el sonido o no se pudo perder vida - fallo_corcho");
            }        }

        void StopCorcho()
        {
            corchoRb.linearVelocity = Vector2.zero;
        }
    }
}
