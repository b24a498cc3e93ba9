/*
 * Pages through tip panels with wrap-around, showing the matching title, and opens or closes the
 * selected tip inside a parent scaled in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Tips : MonoBehaviour
{
    [SerializeField]
    private GameObject[] tips;
    [SerializeField]
    private GameObject parent;
    private GameObject nowTip;
    private int nowInt;
    [SerializeField]
    private string[] TipsTitle;
    [SerializeField]
    private Text titleText;

    public void InputRight()
    {
        // With three tips, right from index 2 wraps to 0 and left from 0 wraps to 2; TipsTitle
        // needs at least as many entries as tips.
        if (nowInt < tips.Length - 1)
        {
            nowInt++;
        }
        else
        {
            nowInt = 0;
        }
        titleText.text = TipsTitle[nowInt];
    }

    public void InputLeft()
    {
        if(nowInt > 0)
        {
            nowInt--;
        }
        else
        {
            nowInt = tips.Length - 1;
        }
        titleText.text = TipsTitle[nowInt];
    }

    public void InputTips()
    {
        tips[nowInt].SetActive(true);
        nowTip = tips[nowInt];
        parent.transform.DOScale(1, 0.3f);
    }

    public void Finish()
    {
        // Hides the tip remembered by InputTips, so Finish must follow an InputTips call.
        nowTip.SetActive(false);
        parent.transform.DOScale(0, 0.3f);
    }
}
