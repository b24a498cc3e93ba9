/*
 * Shop screen that spends the stored "money" balance on a heal item kept as a count and a fire
 * item kept as a flag. Awake seeds 100 P on first run; each purchase goes through MoneyManager,
 * which deducts and refreshes the label only when the balance covers the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreSelct : MonoBehaviour
{
    [SerializeField]
    private Text shojikinText;
    [SerializeField]
    private Button fireButton;
    private string moneySt = "money";

    private void Awake()
    {
        int money;
        if (ES2.Exists(moneySt))
        {
            money = ES2.Load<int>(moneySt);
        }
        else
        {
            ES2.Save(100, moneySt);
            money = 100;
        }
        shojikinText.text = money + "  P";
    }

    public void HealItem()
    {
        bool ok = MoneyManager(30);
        if(ok)
        {
            // First purchase saves 1; later ones increment, so three buys store 3.
            if (!ES2.Exists("heal"))
            {
                ES2.Save(1, "heal");
            }
            else
            {
                int heal = ES2.Load<int>("heal");
                heal++;
                ES2.Save(heal, "heal");
            }
        }
    }

    public void FireItem()
    {
        bool ok = MoneyManager(80);
        if(ok)
        {
            // The button is disabled only in this scene instance; Score.TimeScore sets "fire" back
            // to false after a clear.
            ES2.Save(true, "fire");
            fireButton.interactable = false;
        }
    }

    /// <summary>
    /// 所持金確認
    /// </summary>
    /// <param name="howMuch">いくら必要</param>
    private bool MoneyManager(int howMuch)
    {
        if (ES2.Exists(moneySt))
        {
            int money = ES2.Load<int>(moneySt);
            // 50 P buying the 30 P heal leaves 20 P and returns true; 20 P for the 80 P fire item
            // returns false and changes nothing.
            if (money >= howMuch)
            {
                money -= howMuch;
                ES2.Save(money, moneySt);
                shojikinText.text = money + "  P";
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }

    }

    
}
