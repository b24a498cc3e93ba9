/*
 * Runs the stage-select screen: LevelSelect swaps the visible monster panel and shows the best
 * time for that level, the difficulty buttons step nannido and save it as "nanido", and
 * BattleStart saves the difficulty, fades the camera filter in and loads the Battle scene for the
 * chosen level. Awake also reveals level9Button once the stored "clear" value reaches 8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MonsterSelectScript : MonoBehaviour
{
    [SerializeField] Text higeText;

    [SerializeField] int monsterLevel;

    MonsterSelect monsterSelect;

    CameraEffectController cec;

    [SerializeField] GameObject[] monsterSelectObj;

    [SerializeField] AudioSource startSE;

    /// <summary>
    /// Difficulty: -1 Easy, 0 Normal, 1 Hard, as NanidoText maps it; starts at 0.
    /// </summary>
    int nannido;

    [SerializeField] Text nanidoText;

    [SerializeField] GameObject level9Button;

    private void Awake()
    {
        // Writes the starting difficulty so the "nanido" key exists even before a button is
        // pressed.
        ES2.Save<int>(nannido, "nanido");

        monsterSelect = Resources.Load("MonsterSelectParam") as MonsterSelect;

        cec = GetComponent<CameraEffectController>();

        if(ES2.Exists("clear") && ES2.Load<int>("clear") >= 8)
        {
            level9Button.SetActive(true);
        }
    }


    public void LevelSelect(int lv)
    {
        // Hides the previously shown panel first; lv must be a valid monsterSelectObj index.
        monsterSelectObj[monsterLevel].SetActive(false);
        monsterLevel = lv;
        monsterSelectObj[monsterLevel].SetActive(true);
        HigeTexting(lv);

    }

    void HigeTexting(int lv)
    {
        int min = 0, sec = 0;
        // Best-time keys carry a difficulty prefix, "e" for Easy, none for Normal and "h" for
        // Hard; e.g. Hard level 3 reads "h3highMin" and "h3highSec". Seconds are not zero-padded,
        // so 1 min 5 s shows as 1:5.
        switch (nannido)
        {
            case -1:

                if (ES2.Exists("e" + lv + "highMin"))
                {
                    min = ES2.Load<int>("e" + lv + "highMin");
                    sec = ES2.Load<int>("e" + lv + "highSec");

                    higeText.text = "TIME " + min.ToString() + ":" + sec.ToString();
                }
                else
                {
                    higeText.text = string.Empty;
                }
                break;

            case 0:
                if (ES2.Exists(lv + "highMin"))
                {
                    min = ES2.Load<int>(lv + "highMin");
                    sec = ES2.Load<int>(lv + "highSec");
                    higeText.text = "TIME " + min.ToString() + ":" + sec.ToString();
                }
                else
                {
                    higeText.text = string.Empty;
                }
                break;
            case 1:
                if (ES2.Exists("h" + lv + "highMin"))
                {
                    min = ES2.Load<int>("h" + lv + "highMin");
                    sec = ES2.Load<int>("h" + lv + "highSec");

                    higeText.text = "TIME " + min.ToString() + ":" + sec.ToString();
                }
                else
                {
                    higeText.text = string.Empty;
                }
                break;
        }
    }

    public void BattleStart()
    {
        ES2.Save<int>(nannido, "nanido");
        StartCoroutine(BattleStartCor());
    }

    IEnumerator BattleStartCor()
    {
        startSE.PlayOneShot(startSE.clip);
        cec.EnableEffect();
        // Tweens the filter to the ResetFloat values over 2 s; the 3 s wait lets that finish
        // before loading.
        cec.FadeChange(1, 2);
        cec.CornerChange(1, 2);
        cec.CorrectionChange(0, 2);
        yield return new WaitForSeconds(3);
        // Scene name comes from monsterLevel, e.g. level 2 loads "Battle2".
        SceneManager.LoadScene("Battle" + monsterLevel);
    }

    public void NanidoSelectLeft()
    {
        // Decrements only from 0 or above, so the lowest value reached is -1 (Easy).
        if(nannido >= 0)
        {
            nannido -= 1;
        }
        ES2.Save<int>(nannido, "nanido");
        NanidoText(nannido);
        HigeTexting(monsterLevel);
    }
        

    public void NanidoSelectRight()
    {
        if (nannido <= 0)
        {
            nannido += 1;
        }
        ES2.Save<int>(nannido, "nanido");
        NanidoText(nannido);

        HigeTexting(monsterLevel);
    }

    void NanidoText(int i)
    {
        switch (i)
        {
            case -1:
                nanidoText.text = "Easy";
                break;
            case 0:
                nanidoText.text = "Normal";
                break;
            case 1:
                nanidoText.text = "Hard";
                break;
        }
    }
}
