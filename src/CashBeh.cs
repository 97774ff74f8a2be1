/*
 * Draws a pile of up to 23 cash sprites whose visible count follows curCash as a share of
 * initCash. Setting CurCash redraws it, and zero cash hides the whole pile.
 */
using UnityEngine;

public class CashBeh:MonoBehaviour {
    public const int CashCount = 23;
    public int initCash=0;

    private int curCash=0;
    public int CurCash {
        set {
            curCash = value;
            UpdateCash();
        }
    }
    

    public tk2dSprite[] cashSpriteArr;
    private void UpdateCash() {
        if (curCash == 0) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // With initCash 1000 and curCash 300, 23 * 0.3 = 6.9 rounds to 7 lit sprites.
        // cashSpriteArr needs at least 23 entries.
        int openCount = Mathf.RoundToInt(CashCount*((float)curCash/initCash));
        for (int i = 0; i < CashCount; ++i) {
            cashSpriteArr[i].gameObject.SetActive(i < openCount);
        }
    }
}
