/*
 * Runs a timed score mode using PlayerPrefs: Awake instantiates creater once per stored "select"
 * value, and Start shows the saved best and, if select is non-zero, starts a one-second countdown
 * from 30. Each ScorePlus counts a kill, adds 0.05 s and flashes timePlus; reaching zero ends the
 * game and may store a new best. Right click pauses, and SpecialAttack runs a 20-step special,
 * then hides the passed object for 9 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Advertisements;

public class SystemManager : MonoBehaviour
{
    public int slashedNum;
    public Text scoreTxt;
    public GameObject gameOverObj;
    public Text gotxt;
    public Text highScore;
    /// <summary>
    /// Remaining seconds; Update shows it truncated, e.g. 12.95 displays as 12.
    /// </summary>
    float time = 30;
    public Text lastTime;
    public Text timePlus;
    public GameObject stops;
    bool stoped;
    int adInt;
    public GameObject creater;
    public ParticleSystem spPar;
    public Collider spCol;

    int ads;

    public AudioSource aS;


    private void Awake()
    {
        ads = PlayerPrefs.GetInt("ads");
        int i = PlayerPrefs.GetInt("select");
        for(int j = 0; j < i; j++)
        {
            Instantiate(creater);
        }
    }

    void Start()
    {

        int hige = PlayerPrefs.GetInt("hige");
        highScore.text = "最高記録：" + hige.ToString() + "体";

        


        if(PlayerPrefs.GetInt("select") != 0)
        {
            StartCoroutine(TimeCount());
        }
        
    }

    // Update is called once per frame
    void Update()
    {

        int t = (int)time;

        
        lastTime.text = "残り時間：" + t.ToString();


        // stoped blocks a second pause while paused or after GameOver.
        if (Input.GetMouseButtonDown(1) && !stoped)
        {
            stops.SetActive(true);
            stoped = true;
            Time.timeScale = 0;
        }

        // Any left click re-shows the panel ScreenShotMode hid.
        if (Input.GetMouseButtonDown(0) && !highScore.transform.parent.gameObject.activeSelf)
        {
            highScore.transform.parent.gameObject.SetActive(true);
        }



    }

    public void Play()
    {
        stops.SetActive(false);
        stoped = false;
        Time.timeScale = 1;
    }

    public void SpecialAttack(GameObject obj)
    {
        StartCoroutine(SpAttackCor(obj));
    }

    IEnumerator SpAttackCor(GameObject obj)
    {
        obj.SetActive(false);
        Play();
        spPar.Play();

        spCol.enabled = true;
        // The collider stays on through 20 sound plays 0.05 s apart, about 1 s.
        for(int i = 0; i < 20; i++)
        {
            aS.PlayOneShot(aS.clip);
            yield return new WaitForSeconds(0.05f);
        }
        

        spCol.enabled = false;

        // Play resumed time first, so these scaled waits run; obj returns about 10 s after the
        // press.
        yield return new WaitForSeconds(9f);
        obj.SetActive(true);
    }

    public void ScorePlus() 
    {
        slashedNum += 1;
        StartCoroutine(TimePlus());
        time += 0.05f;
        scoreTxt.text = "撃破数：" + slashedNum.ToString() + "体";



    }

    public void GameOver(bool doa)
    {
        stoped = true;

        gameOverObj.SetActive(true);

        if (doa)
        {
            // Only the doa branch updates the saved best, and only when slashedNum beats it.
            if(slashedNum > PlayerPrefs.GetInt("hige"))
            {
                PlayerPrefs.SetInt("hige", slashedNum);
                PlayerPrefs.Save();
            }
            gotxt.text = scoreTxt.text;
        }
        else
        {
            gotxt.text = "失敗";
        }

        Time.timeScale = 0;
    }

    public void SceneChange(int i)
    {
        // Restores timeScale, which GameOver and pausing set to 0, before loading the scene by
        // build index.
        Time.timeScale = 1;
        
        SceneManager.LoadScene(i);
    }

    IEnumerator TimeCount()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            time -= 1;

            if(time <= 0)
            {
                GameOver(true);
            }
        }
        
    }

    IEnumerator TimePlus()
    {
        timePlus.enabled = true;
        timePlus.transform.DOShakePosition(0.1f, 1, 10);
        yield return new WaitForSeconds(0.1f);
        timePlus.enabled = false;
    }

    public void ScreenShotMode()
    {
        
        highScore.transform.parent.gameObject.SetActive(false);
    }
}
