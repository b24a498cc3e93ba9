/*
 * A component that holds the muteki flag and its image object.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public bool muteki;
    public GameObject mutekiImage;
}
