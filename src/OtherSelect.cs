/*
 * Drives an extra menu: two panels opened and closed by scaling, a rewarded video that pays 100 P
 * into the stored "money" balance, and buttons that open external web pages. Awake initializes the
 * ads service with gameId before MoviePlay can show anything.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class OtherSelect : MonoBehaviour
{
    [SerializeField]
    private Text pointText;
    [SerializeField]
    private GameObject movieParmi;
    [SerializeField]
    private GameObject otherOthers;
    [SerializeField]
    private string gameId;

    private void Awake()
    {
        Advertisement.Initialize(gameId);
    }

    public void MovieParmi()
    {
        // Panels are shown and hidden only by tweening scale to 1 or 0 over 0.3 s; their active
        // state is untouched.
        movieParmi.transform.DOScale(1, 0.3f);
    }

    public void CancelMovie()
    {
        movieParmi.transform.DOScale(0, 0.3f);
    }

    public void MoviePlay()
    {
        // When no ad is ready the tap does nothing.
        if (Advertisement.IsReady())
        {
            var so = new ShowOptions
            {
                resultCallback = ShowEndResult
            };
            Advertisement.Show("rewardedVideo", so);
        }
    }

    private void ShowEndResult(ShowResult result)
    {
        // Any result except Failed pays, so a skipped video pays too: 250 becomes 350 and the
        // label reads "350  P".
        if (result != ShowResult.Failed)
        {
            int money = ES2.Load<int>("money");
            money += 100;
            ES2.Save(money, "money");
            pointText.text = money + "  P";
        }
    }

    public void OpenZenrolioTwitter()
    {
        Application.OpenURL("https://twitter.com/telravan");
    }

    public void OpenWeb()
    {
        Application.OpenURL("https://flowerblade2.example/");
    }

    public void OpenPon()
    {
        Application.OpenURL("https://www.pixiv.net/fanbox/creator/00000000");
    }

    public void PonPon()
    {
        Application.OpenURL("https://www.youtube.com/channel/UCexamplechannel000000000");
    }

    public void OpenOtOt()
    {
        otherOthers.transform.DOScale(1, 0.3f);
    }

    public void CloseOtOt()
    {
        otherOthers.transform.DOScale(0, 0.3f);
    }
}
