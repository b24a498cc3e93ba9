/*
 * Caches the player, enemy and main camera transforms in Start, along with the camera's start
 * position, which the Shaking coroutine returns the camera to after each shake.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CameraControll : MonoBehaviour
{
    Transform player, enemy;
    Vector3 origin;
    public float nearSize;
    public float distSize;
    bool shaking;

    Transform cameratra;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        enemy = GameObject.FindGameObjectWithTag("Enemy").transform;

        origin = Camera.main.transform.position;
        cameratra = Camera.main.transform;

    }

    /// <summary>
    /// Needs Start to have run first, since it uses the cached camera transform and origin.
    /// </summary>
    public IEnumerator Shaking(float shakeTime, float shakeValue)
    {
        cameratra.DOShakePosition(shakeTime, shakeValue, 10, 90);
        yield return new WaitForSeconds(shakeTime * 2);
        cameratra.DOMove(origin, 0.3f);
    }
}
