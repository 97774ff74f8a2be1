using UnityEngine;
using zillionaire.module.shop;

/// <summary>
/// A dialog saying a resource is lacking; its buy button opens the shop on that resource.
/// </summary>
public class LackShowPanel : MonoBehaviour
{
    public Enter shopEnter;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnBuyClick()
    {
        OnCloseClick();
        switch (shopEnter)
        {
            case Enter.Gold:
                ShopModule.Instance().EnterGold(true);
                break;
            case Enter.Clover:
                ShopModule.Instance().EnterClover(true);
                break;
        }
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
    }
}
