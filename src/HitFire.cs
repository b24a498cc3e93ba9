using UnityEngine;

public class HitFire : MonoBehaviour
{
    [SerializeField] GameObject fire;

    // Start is called before the first frame update
    void Start()
    {
        // The "fire" flag turns on the fire effect only when it exists and is true.
        if(ES2.Exists("fire") && ES2.Load<bool>("fire"))
        {
            fire.SetActive(true);
        }
    }

}
