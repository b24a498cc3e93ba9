/*
 * Runs a wallpaper picker: Awake reads the "clear" value to set how many wallpapers are unlocked
 * and restores the saved "kabegami" choice, and InputRight/InputLeft cycle through spriteSets,
 * saving each choice. Start checks the "kabegaming" key and, if it is non-zero, clears it and
 * briefly shows an unlock banner.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Kabegami : MonoBehaviour
{
    [System.Serializable]
    public class SpriteSet
    {
        public Sprite sprite;
        public string str;
    }
    
    [SerializeField] SpriteSet[] spriteSets;
    [SerializeField] Image image;
    int nowInt;
    [SerializeField] Text titleText;
    /// <summary>
    /// Highest selectable index, one more than the stored "clear" value; e.g. clear 2 gives indices
    /// 0 to 3.
    /// </summary>
    int availebleInt;
    [SerializeField] GameObject kabegaming;
    [SerializeField] Text kabegamingTxt;

    void Awake()
    {
        if (!ES2.Exists("clear"))
        {
            ES2.Save<int>(0, "clear");
            availebleInt = 1;
        }
        else
        {
            availebleInt = ES2.Load<int>("clear") + 1;
        }

        if (!ES2.Exists("kabegami"))
        {
            ES2.Save<int>(0, "kabegami");
            // On first run titleText is left unchanged and nowInt stays 0.
            image.sprite = spriteSets[0].sprite;
        }
        else
        {
            int set = ES2.Load<int>("kabegami");
            image.sprite = spriteSets[set].sprite;
            nowInt = set;
            titleText.text = spriteSets[set].str;
        }
    }

    private void Start()
    {
        if (ES2.Exists("kabegaming"))
        {
            int i = ES2.Load<int>("kabegaming");
            if(i != 0)
            {
                // Resetting the key to 0 first means the banner is not shown again on the next
                // Start.
                ES2.Save<int>(0, "kabegaming");
                StartCoroutine(Kabegaming(i));
            }     
        }
    }

    IEnumerator Kabegaming(int i)
    {
        kabegamingTxt.text = "壁紙「" + spriteSets[i + 1].str + "」を手に入れた。";
        kabegaming.transform.DOScaleY(1, 0.3f);
        yield return new WaitForSeconds(3);
        kabegaming.transform.DOScaleY(0, 0.3f);
    }

    public void InputRight()
    {
        // Wraps from availebleInt back to 0; e.g. with availebleInt 3 the order is 0, 1, 2, 3, 0.
        if(nowInt < availebleInt)
        {
            nowInt += 1;
        }
        else
        {
            nowInt = 0;
        }
        titleText.text = spriteSets[nowInt].str;
        image.sprite = spriteSets[nowInt].sprite;
        ES2.Save<int>(nowInt, "kabegami");
    }

    public void InputLeft()
    {
        if (nowInt > 0)
        {
            nowInt -= 1;
        }
        else
        {
            nowInt = availebleInt;
        }
        titleText.text = spriteSets[nowInt].str;
        image.sprite = spriteSets[nowInt].sprite;
        ES2.Save<int>(nowInt, "kabegami");
    }
}
