/*
 * Shows a silver or gold bar once cash reaches a multiple of the starting cash, and otherwise
 * hides itself. Each assignment to CurCash redraws it.
 */
using UnityEngine;

public class CashBarBeh : MonoBehaviour {
    public const int SilverTimes = 2;
    public const int GoldTimes = 4;
    public const string SilverSpriteName = "SilverBar";
    public const string GoldSpriteName = "GoldBar";
    public int initCash=0;

    private int curCash=0;
    public int CurCash {
        set {
            curCash = value;
            UpdateBar();
        }
    }
    

    public tk2dSprite barSprite;
    
    private void UpdateBar() {
        // With initCash 100: curCash 150 gives rate 1 and hides the bar, 250 gives 2 and shows
        // silver, and 400 gives 4 and shows gold.
        float rate = curCash / initCash;
        if (rate < SilverTimes) {
            gameObject.SetActive(false);
        } else if (rate < GoldTimes) {
            barSprite.SetSprite(barSprite.GetSpriteIdByName(SilverSpriteName));
            gameObject.SetActive(true);
        } else {
            barSprite.SetSprite(barSprite.GetSpriteIdByName(GoldSpriteName));
            gameObject.SetActive(true);
        }
    }

}
