/*
 * Times a stage from Start until TimeScore is called, then records the clear, compares the time
 * against a per-difficulty best, pays a stage reward and shows the result panel. Start reads the
 * difficulty from the stored "nanido" value and loads the best time under keys built from that
 * difficulty, the stage number and a fixed suffix, while TimeCount ticks once per second. Home and
 * Restart share one stored "ads" counter that plays the rewarded video placement on every third
 * press, then fade out and load another scene. Share posts the monster name and an image file on
 * iOS and Android only. Progress, money and best times all persist through ES2 keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

namespace SocialConnector
{
    public class Score : MonoBehaviour
    {
        /// <summary>
        /// Ends the TimeCount loop; only TimeScore sets it.
        /// </summary>
        private bool countStop = false;
        private int min = 0;
        private int sec = 0;
        private int highMin = 0;
        private int highSec = 0;
        private string highMinSt = "highMin";
        private string highSecSt = "highSec";
        private string monsterName;
        private CameraEffectController cec;
        [SerializeField]
        private Text highText;
        [SerializeField]
        private Text nowText;
        [SerializeField]
        private GameObject child;
        [SerializeField]
        private Text monNameText;
        private GameObject pUI;
        private GameObject eUI;
        [SerializeField]
        private int stageInt;
        private int nanido;
        [SerializeField]
        private string gameId;

        /// <summary>
        /// Image attached to shared posts; this class only reads this path and never writes the
        /// file.
        /// </summary>
        private string imagePath
        {
            get{ return Application.persistentDataPath + "/image.png"; }
        }

        private void Awake()
        {
            Advertisement.Initialize(gameId);
        }

        // Start is called before the first frame update
        void Start()
        {
            monsterName = GameObject.FindWithTag("Enemy").GetComponent<Enemy>().enemyName;
            monNameText.text = monsterName;
            pUI = GameObject.Find("PlayerUI");
            eUI = GameObject.Find("EnemyUI");
            nanido = ES2.Load<int>("nanido");
            // Key prefix by difficulty: -1 uses "e", 0 none, 1 "h"; stage 3 on difficulty 1 reads
            // "h3highMin" and "h3highSec". Any other value leaves both bests at 0, so TimeScore
            // never sees a new record and saves nothing.
            switch (nanido)
            {
                case -1:
                    if (ES2.Exists("e" + stageInt + highMinSt))
                    {
                        highMin = ES2.Load<int>("e" + stageInt + highMinSt);
                    }
                    else
                    {
                        // A missing best defaults to 9999 minutes and 9999 seconds, 609939 seconds
                        // in total, so practically any first clear on this key beats it.
                        highMin = 9999;
                    }
                    if (ES2.Exists("e" + stageInt + highSecSt))
                    {
                        highSec = ES2.Load<int>("e" + stageInt + highSecSt);
                    }
                    else
                    {
                        highSec = 9999;
                    }
                    break;
                case 0:
                    if (ES2.Exists(stageInt + highMinSt))
                    {
                        highMin = ES2.Load<int>(stageInt + highMinSt);
                    }
                    else
                    {
                        highMin = 9999;
                    }
                    if (ES2.Exists(stageInt + highSecSt))
                    {
                        highSec = ES2.Load<int>(stageInt + highSecSt);
                    }
                    else
                    {
                        highSec = 9999;
                    }
                    break;
                case 1:
                    if (ES2.Exists("h" + stageInt + highMinSt))
                    {
                        highMin = ES2.Load<int>("h" + stageInt + highMinSt);
                    }
                    else
                    {
                        highMin = 9999;
                    }
                    if (ES2.Exists("h" + stageInt + highSecSt))
                    {
                        highSec = ES2.Load<int>("h" + stageInt + highSecSt);
                    }
                    else
                    {
                        highSec = 9999;
                    }
                    break;
            }
            GameObject system = GameObject.FindWithTag("System");
            cec = system.GetComponent<CameraEffectController>();
            // The timer starts here, after all lookups, so the counted time runs from Start.
            StartCoroutine(TimeCount());
        }

        private IEnumerator Ending()
        {
            yield return new WaitForSeconds(5);
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(2);
            yield return new WaitForSeconds(2.5f);
            SceneManager.LoadScene("Ending");
        }

        /// <summary>
        /// Counts whole seconds in scaled game time, folding 60 seconds into a minute: 1:59 plus
        /// one tick becomes 2:0. countStop is checked only after each wait.
        /// </summary>
        private IEnumerator TimeCount()
        {
            while (countStop == false)
            {
                yield return new WaitForSeconds(1);
                sec++;
                if (sec >= 60)
                {
                    sec = 0;
                    min++;
                }
            }
        }

        public void TimeScore()
        {
            // "clear" holds the highest stage cleared; it and "kabegaming" are written only when
            // this stage is higher or no value exists yet, so replaying an earlier stage leaves
            // them unchanged.
            if (ES2.Exists("clear"))
            {
                int num = ES2.Load<int>("clear");
                if (stageInt > num)
                {
                    ES2.Save<int>(stageInt, "clear");
                    ES2.Save<int>(stageInt, "kabegaming");
                }
            }
            else
            {
                ES2.Save<int>(stageInt, "clear");
                ES2.Save<int>(stageInt, "kabegaming");
            }
            // Resets the "fire" flag that StoreSelct.FireItem sets, so a bought fire item is spent
            // by each clear.
            ES2.Save<bool>(false, "fire");
            pUI.SetActive(false);
            eUI.SetActive(false);
            // TimeCount exits at its next check; the min and sec used below are read right away in
            // this call.
            countStop = true;
            child.SetActive(true);
            cec.CorrectionChange(1, 2);
            // Compares total seconds: a best of 1:30 (90) against a run of 1:25 (85) is a record,
            // and both parts are saved under the same difficulty key Start read; an equal time is
            // not a record.
            if(highMin * 60 + highSec > min * 60 + sec)
            {
                highText.text = "New Record!";
                switch (nanido)
                {
                    case -1:
                        ES2.Save<int>(min, "e" + stageInt + highMinSt);
                        ES2.Save<int>(sec, "e" + stageInt + highSecSt);
                        break;
                    case 0:
                        ES2.Save<int>(min, stageInt + highMinSt);
                        ES2.Save<int>(sec, stageInt + highSecSt);
                        break;
                    case 1:
                        ES2.Save<int>(min, "h" + stageInt + highMinSt);
                        ES2.Save<int>(sec, "h" + stageInt + highSecSt);
                        break;
                }
            }
            else
            {
                // Times are shown without zero padding, so 1 minute 5 seconds reads "1:5".
                highText.text = highMin + ":" + highSec;
            }
            nowText.text = min + ":" + sec;
            int money = ES2.Load<int>("money");
            // Reward scales with stage: stage 3 adds 30 P to the shared "money" balance.
            money += stageInt * 10;
            ES2.Save<int>(money, "money");
            // Stage 8 and above also run Ending, which after 5 s fades out and loads the Ending
            // scene.
            if(stageInt >= 8)
            {
                StartCoroutine(this.Ending());
            }
        }

        public void Home()
        {
            // Counter shared with Restart: missing becomes 1, then 2, and at 2 it resets to 0 and
            // calls MoviePlay, so videos come on the 3rd, 6th, 9th press. The scene change starts
            // whether or not a video shows.
            if (ES2.Exists("ads"))
            {
                int ads = ES2.Load<int>("ads");
                if (ads >= 2)
                {
                    ads = 0;
                    ES2.Save<int>(ads, "ads");
                    MoviePlay();
                }
                else
                {
                    ads++;
                    ES2.Save<int>(ads, "ads");
                }
            }
            else
            {
                ES2.Save<int>(1, "ads");
            }
            StartCoroutine(HomeCor());
        }

        private IEnumerator HomeCor()
        {
            // timeScale goes back to 1 first because WaitForSeconds uses scaled time; the effect
            // and the 1.5 s wait then run at normal speed.
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(1);
            yield return new WaitForSeconds(1.5f);
            SceneManager.LoadScene("Menu");
        }

        public void Restart()
        {
            // Same counter logic as Home, on the same "ads" key.
            if (ES2.Exists("ads"))
            {
                int ads = ES2.Load<int>("ads");
                if (ads >= 2)
                {
                    ads = 0;
                    ES2.Save<int>(ads, "ads");
                    MoviePlay();
                }
                else
                {
                    ads++;
                    ES2.Save<int>(ads, "ads");
                }
            }
            else
            {
                ES2.Save<int>(1, "ads");
            }
            StartCoroutine(RestartCor());
        }

        private IEnumerator RestartCor()
        {
            Time.timeScale = 1;
            cec.EnableEffect();
            cec.ResetFloat(1);
            yield return new WaitForSeconds(1.5f);
            // Reloads the active scene by build index, so the stage restarts with fresh Start
            // lookups and a zeroed timer.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void Share()
        {
            StartCoroutine(ShareCor());
        }

        /// <summary>
        /// Both platform branches are identical and each waits one frame before calling
        /// SocialConnector.Share; on any other platform nothing happens.
        /// </summary>
        private IEnumerator ShareCor()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string text = monsterName + "撃破！ #FlowerBlade2 ";
                string URL = "https://flowerblade2.example/";
                yield return null;
                SocialConnector.Share(text, URL, imagePath);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                string text = monsterName + "撃破！ #FlowerBlade2 ";
                string URL = "https://flowerblade2.example/";
                yield return null;
                SocialConnector.Share(text, URL, imagePath);
            }
        }

        /// <summary>
        /// Any stored "adsDisable" key suppresses the video whatever its value; with no ad ready
        /// the call does nothing, and no callback or reward is attached.
        /// </summary>
        private void MoviePlay()
        {
            if (!ES2.Exists("adsDisable"))
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show("rewardedVideo");
                }
            }
        }
    }
}
