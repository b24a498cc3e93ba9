using UnityEngine;

/// <summary>
/// Both Unity messages are empty, so this component has no effect.
/// </summary>
public class ScreenShotManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
