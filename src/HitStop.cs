/*
 * Freezes the player and enemy for a hit-stop: Awake caches both Animators by tag, and each
 * coroutine zeroes their animation speed and pauses tweens for stopTime before restoring speed 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HitStop : MonoBehaviour
{
    GameObject player,enemy;
    Player playerSc;
    Animator playerAnim, enemyAnim;
    int timeStopper;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        playerSc = player.GetComponent<Player>();
        playerAnim = player.GetComponent<Animator>();
        enemyAnim = enemy.GetComponent<Animator>();
    }

    public IEnumerator HitStopCor(float stopTime,Tweener ptw, Tweener etw)
    {
        playerAnim.speed = 0;
        enemyAnim.speed = 0;

        ptw.Pause();
        // The enemy tween is killed rather than paused, so only the player's tween resumes
        // afterwards.
        etw.Kill();
        yield return new WaitForSeconds(stopTime);

        ptw.Play();
        playerAnim.speed = 1;
        enemyAnim.speed = 1;
    }

    public IEnumerator HitStopCor2(float stopTime, Tweener ptw, Tweener etw)
    {
        playerAnim.speed = 0;
        enemyAnim.speed = 0;

        ptw.Pause();
        // Unlike HitStopCor, the enemy tween is only paused, so it resumes too.
        etw.Pause();
        yield return new WaitForSeconds(stopTime);

        ptw.Play(); etw.Play();
        playerAnim.speed = 1;
        enemyAnim.speed = 1;
    }
}
