/*
 * Title screen that waits for a tap, then runs a camera effect and loads the Menu scene. Awake
 * caps the frame rate at 30, sets starting values on the CameraEffectController on this same
 * object and starts the Ok delay that Update checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    private ParticleSystem particle;
    private AudioSource audioSource;
    private Panel panelScript;
    private CameraEffectController cec;
    private bool ok = false;

    private void Awake()
    {
        Application.targetFrameRate = 30;
        particle = GetComponent<ParticleSystem>();
        audioSource = GetComponent<AudioSource>();
        cec = GetComponent<CameraEffectController>();
        cec.CorrectionChange(1.8f, 0f);
        cec.FadeChange(0.5f, 0f);
        cec.CornerChange(1f, 0f);
        StartCoroutine(Ok());
    }

    // Update is called once per frame
    void Update()
    {
        // Taps are ignored until Ok sets the flag 0.5 s after Awake, and again after the first one.
        if (ok && Input.GetMouseButtonDown(0))
        {
            ok = false;
            StartCoroutine(ChangeScene());
        }
    }

    private IEnumerator Ok()
    {
        yield return new WaitForSeconds(0.5f);
        ok = true;
    }

    private IEnumerator ChangeScene()
    {
        // After the tap, 0.5 s passes before the effect starts and another 3 s before Menu loads.
        yield return new WaitForSeconds(0.5f);
        cec.ResetFloat(2);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Menu");
    }
}
