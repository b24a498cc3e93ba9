/*
 * Animates three settings of the camera's Paper3 filter: DOTween tweens private float fields, and
 * Update copies them onto the filter each frame it is enabled. ResetFloat and Clear tween all
 * three to opposite end points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CameraEffectController : MonoBehaviour
{
    public CameraFilterPack_Drawing_Paper3 paper3;

    /// <summary>
    /// correction starts at 0 and the other two at 1, the same values ResetFloat tweens to.
    /// </summary>
    float correction, fade = 1, corner = 1;

    private void Awake()
    {
        paper3 = Camera.main.GetComponent<CameraFilterPack_Drawing_Paper3>();
    }

    public void ResetFloat(float time)
    {
        CorrectionChange(0, time);
        FadeChange(1, time);
        CornerChange(1, time);
    }
    public void Clear(float time)
    {
        CorrectionChange(1, time);
        FadeChange(0, time);
        CornerChange(0, time);
    }


    public void CorrectionChange(float end, float time)
    {
        DOTween.To(() => correction, (x) => correction = x, end, time).SetEase(Ease.Linear);
    }

    public void FadeChange(float end, float time)
    {
        DOTween.To(() => fade, (x) => fade = x, end, time).SetEase(Ease.Linear);
    }

    public void CornerChange(float end, float time)
    {
        DOTween.To(() => corner, (x) => corner = x, end, time).SetEase(Ease.Linear);
    }

    public IEnumerator DestroyEffectCor(float time)
    {
        yield return new WaitForSeconds(time);
        paper3.enabled = false;
    }

    public void EnableEffect()
    {
        paper3.enabled = true;
    }

    private void Update()
    {
        // Tweens keep changing the fields while the filter is off, and the values are applied once
        // it is enabled again.
        if (paper3.enabled)
        {
            paper3.Pencil_Correction = correction;
            paper3.Fade_With_Original = fade;
            paper3.Corner_Lose = corner;
        }
    }
}
