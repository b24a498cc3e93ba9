/*
 * Steps through ten tutorial pages, 0 to 9, sliding the tutrial object 1000 units per page; the
 * slider works as a frame timer that advances a page when full, and moving past the last page
 * loads Menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Tutrial : MonoBehaviour
{

    [SerializeField] GameObject tutrial;
    int nowInt = 0;

    [SerializeField] Slider slider;

    [SerializeField] GameObject parent;

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale > 0)
        {
            slider.value += 1;
        }

        if (slider.value >= slider.maxValue)
        {
            slider.value = 0;
            InputRight();
        }
    }

    public void InputRight()
    {
        if(nowInt < 9)
        {
            slider.value = 0;
            nowInt += 1;
            // e.g. page 1 moves to x = -1200 and page 2 to -2200.
            tutrial.transform.DOLocalMoveX(nowInt * -1000 - 200, 0.3f);
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }
        
    }

    public void InputLeft()
    {
        if(nowInt > 0)
        {
            slider.value = 0;
            nowInt -= 1;
            tutrial.transform.DOLocalMoveX(nowInt * -1000 - 200, 0.3f);
        }          
    }

    public void Falsing()
    {
        parent.SetActive(false);
        // Removes only this component; the GameObject stays.
        Destroy(this);
    }
}
