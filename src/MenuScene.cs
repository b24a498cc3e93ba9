/*
 * Controls the menu scene: Awake builds a pool of 16 hit-effect particle systems from the
 * HitEffect resource, loads the MonsterSelectParam asset and tweens the camera filter to its Clear
 * values over one second. Each left click plays a free pooled effect with a sound at the clicked
 * point. MenuNarabe toggles one menu panel, sliding it in or out with DOTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuScene : MonoBehaviour
{
    [SerializeField] GameObject[] menuChild;
    List<ParticleSystem> damageParPool;

    Slider[] soundSlider, colorSlider;

    MonsterSelect MonsterSelect;

    int monsterLevel, monsterNum;

    CameraEffectController cec;

    AudioSource seSound;

    private void Awake()
    {
        damageParPool = new List<ParticleSystem>();
        GameObject hit = Resources.Load("HitEffect") as GameObject;

        for (int i = 0; i < 16; i++)
        {
            ParticleSystem par = Instantiate(hit).GetComponent<ParticleSystem>();
            damageParPool.Add(par);
        }

        MonsterSelect = Resources.Load("MonsterSelectParam") as MonsterSelect;

        cec = GetComponent<CameraEffectController>();
        cec.ResetFloat(0);
        cec.Clear(1);

        seSound = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // This z is overwritten inside HitEffect, which places effects at z = -15.
            clickPos.z = -5;
            HitEffect(clickPos);
        }
    }

    public void MenuNarabe(int whatMenu)
    {
        StartCoroutine(MenuNarabeCor(whatMenu));
    }
    IEnumerator MenuNarabeCor(int whatMenu)
    {
        if (menuChild[whatMenu].activeInHierarchy)
        {
            // Closing slides the panel left and shrinks it, then deactivates it after the 0.2 s
            // tween finishes.
            menuChild[whatMenu].transform.DOLocalMove(new Vector3(-500, 0, 0), 0.2f);
            menuChild[whatMenu].transform.DOScale(0, 0.2f);
            yield return new WaitForSeconds(0.2f);
            menuChild[whatMenu].SetActive(false);
        }
        else
        {
            // Opening a panel shrinks every other panel to zero scale but leaves them active.
            for(int i = 0; i < menuChild.Length; i++) if (i != whatMenu) menuChild[i].transform.DOScale(0, 0.2f);
            menuChild[whatMenu].SetActive(true);
            menuChild[whatMenu].transform.DOLocalMove(new Vector3(-150, 0, 0), 0.2f);
            menuChild[whatMenu].transform.DOScale(1, 0.2f);
        }
    }

    void HitEffect(Vector3 pos)
    {
        foreach (ParticleSystem hit in damageParPool)
        {
            // Uses the first stopped system; if all 16 are playing, the click gets no effect or
            // sound.
            if (hit.isStopped)
            {
                hit.Play();
                pos.z = -15;
                hit.transform.position = pos;
                hit.transform.Rotate(Vector3.forward * Random.Range(0f, 180f));
                seSound.PlayOneShot(seSound.clip);
                break;
            }
        }
    }
}
