/*
 * A component that holds only the enemy's name, set per stage.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public string enemyName;
}
