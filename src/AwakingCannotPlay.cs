/*
 * Holds only a public playable flag, false by default.
 */
using UnityEngine;

public class AwakingCannotPlay : MonoBehaviour
{
    public bool playable = false;

}
