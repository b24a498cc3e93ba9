/*
 * Enables the Button in Awake once the stored "clear" value reaches i - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvailebleButton : MonoBehaviour
{
    [SerializeField] int i;
    private void Awake()
    {
        if(ES2.Exists("clear") && ES2.Load<int>("clear") >= i - 1)
        {
            GetComponent<Button>().interactable = true;
        }
    }


}
