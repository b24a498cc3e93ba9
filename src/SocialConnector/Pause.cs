/*
 * Handles the in-battle pause menu and the special-attack gauge. Awake loads the stored heal count
 * and finds the gear, HP slider, camera filter controller, player, sword trail, special gauge and
 * screenshot camera by name or tag. Update fills the gauge one step per unpaused frame and enables
 * the special button at 600; Special resets it, resumes play and runs SpecialCor.
 */
namespace SocialConnector
{
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using System.Collections;
    using DG.Tweening;

    public class Pause : MonoBehaviour
    {
        /// <summary>
        /// Combines persistentDataPath with the same file name ShareCor gives CaptureScreenshot.
        /// </summary>
        private string imagePath { get { return Application.persistentDataPath + "/image.png"; } }

        [SerializeField] private GameObject pauseCanvas;
        int healValue;
        [SerializeField] Collider specialCol;
        [SerializeField] ParticleSystem specialPar;
        [SerializeField] Button healButton, spButton;
        [SerializeField] Text healTxt;

        ParticleSystem gearPs;
        Rigidbody2D gearRb;

        /// <summary>
        /// Frames counted while Time.timeScale &gt; 0; it keeps rising past 600 until Special
        /// resets it to 0.
        /// </summary>
        int specialCount;
        Slider specialSlider;
        Slider playerHP;
        CameraEffectController cec;

        Player player;
        [SerializeField] Color[] color;
        /// <summary>
        /// Number of specials that have changed the colours; once it reaches color.Length, later
        /// specials keep the last look.
        /// </summary>
        int specialNum;
        ParticleSystem specBurstPar;

        MeleeWeaponTrail mwt;

        private void Awake()
        {
            // First run stores 0 heals and leaves healButton as it is in the scene.
            if (!ES2.Exists("heal"))
            {
                ES2.Save<int>(0, "heal");
                healValue = 0;
            }
            else
            {
                healValue = ES2.Load<int>("heal");
            }

            if(healValue > 0)
            {
                healButton.interactable = true;
            }
            healTxt.text = "残り " + healValue.ToString();

            GameObject gear = GameObject.FindWithTag("Gear");
            gearPs = gear.GetComponent<ParticleSystem>();
            gearRb = gear.GetComponent<Rigidbody2D>();
            playerHP = GameObject.Find("PlayerUI").GetComponent<Slider>();
            cec = GameObject.FindWithTag("System").GetComponent<CameraEffectController>();
            player = GameObject.FindWithTag("Player").GetComponent<Player>();
            specBurstPar = GameObject.Find("SpecialBurstPar").GetComponent<ParticleSystem>();
            mwt = GameObject.Find("Sword").GetComponent<MeleeWeaponTrail>();
            // Trail length starts at 0.5 s; each coloured special sets it to specialNum + 0.5.
            mwt._lifeTime = 0.5f;
            specialSlider = GameObject.Find("SpecialGage").GetComponent<Slider>();

            scshoCam = GameObject.Find("ScshoCam");
            scshoCam.SetActive(false);
        }

        void Update()
        {
            if (Time.timeScale > 0) specialCount += 1;
            
            specialSlider.value = specialCount;

            // Equality means the button and gear particles trigger only on the frame the count
            // hits 600.
            if (specialCount == 600)
            {
                spButton.interactable = true;
                gearPs.Play();
            }



            //pause時
            if (Input.GetMouseButtonDown(1))
            {
                Pausing();
            }
        }

        public void Pausing()
        {

            // Ignored while the camera filter is active and enabled, as it is after Home or
            // Restart call EnableEffect.
            if(!cec.paper3.isActiveAndEnabled){
                Time.timeScale = 0;
                pauseCanvas.SetActive(true);
            }   
        }

        public void Play()
        {
            Time.timeScale = 1;
            pauseCanvas.SetActive(false);
        }
        
        public void Home()
        {
            StartCoroutine(HomeCor());
        }

        IEnumerator HomeCor()
        {
            // timeScale goes back to 1 first, because a paused scale of 0 would stall
            // WaitForSeconds and the tweens.
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(2f);
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene("Menu");
        }

        public void Restart()
        {
            StartCoroutine(RestartCor());
        }

        IEnumerator RestartCor()
        {
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(2f);
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void Heal()
        {
            // Adds 30 to the HP slider, and the Slider clamps the result to its maxValue.
            playerHP.value += 30;
            healValue -= 1;
            healTxt.text = "残り " + healValue;
            ES2.Save<int>(healValue, "heal");
            if(healValue <= 0)
            {
                healButton.interactable = false;
            }
        }

        public void Special()
        {
            gearPs.Stop();
            StartCoroutine(SpecialCor());
            spButton.interactable = false;
            // Resetting the count restarts gauge filling; Play also unpauses if Special was
            // pressed from the pause menu.
            specialCount = 0;

            Play();
        }


        IEnumerator SpecialCor()
        {
            player.muteki = true;
            player.mutekiImage.SetActive(true);
            if(specialNum < color.Length)
            {
                var main = specialPar.main;
                main.startColor = color[specialNum];

                var main2 = specBurstPar.main;
                main2.startColor = color[specialNum];

                // Each coloured special lowers the gear's angular drag by 0.2.
                gearRb.angularDrag -= 0.2f;

                mwt._colors[0] = color[specialNum];
                // e.g. the first special (specialNum 0) sets 0.5 s and the second 1.5 s.
                mwt._lifeTime = specialNum + 0.5f;

                specialNum += 1;
            }


            specialPar.Play();
            specBurstPar.Play();
            // Toggles specialCol sixteen times, each on for 0.05 s, so the attack lasts about 0.8
            // s while player.muteki is true.
            for (int i = 0; i < 16; i++)
            {
                specialCol.enabled = true;
                yield return new WaitForSeconds(0.05f);
                specialCol.enabled = false;
            }

            player.muteki = false;
            player.mutekiImage.SetActive(false);

        }

        public void Share()
        {
            StartCoroutine(ShareCor());
        }

        public GameObject scshoCam;

        IEnumerator ShareCor()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                scshoCam.SetActive(true);
                // The yields give scshoCam a frame to render before the capture and keep it on
                // through the frame the capture is taken.
                yield return null;
                UnityEngine.ScreenCapture.CaptureScreenshot("image.png");
                yield return null;
                scshoCam.SetActive(false);
                string text = "戦闘中！ #FlowerBlade2 ";
                string URL = "https://game.example/flowerblade2";
                yield return null;
                SocialConnector.Share(text, URL, imagePath);
            }
            else
            {
                scshoCam.SetActive(true);
                yield return null;
                UnityEngine.ScreenCapture.CaptureScreenshot("image.png");
                yield return null;
                scshoCam.SetActive(false);
                string text = "戦闘中！ #FlowerBlade2 ";
                string URL = "https://game.example/flowerblade2";
                yield return null;
                SocialConnector.Share(text, URL, imagePath);
            }
        }
    }
}
