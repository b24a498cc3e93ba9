/*
 * Fades this object's Image from black to clear over 1.5 s when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel : MonoBehaviour
{
    private Image myImg;
    private string colorSt = "color";

    private void Awake()
    {
        myImg = GetComponent<Image>();
        // Set in Awake so the first frame already shows black.
        myImg.color = Color.black;
    }

    // Start is called before the first frame update
    void Start()
    {
        SceneStart();
    }

    private void SceneStart()
    {
        myImg.DOColor(Color.clear, 1.5f);
    }

    
}
