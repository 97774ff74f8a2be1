/*
 * Shows a card face or a card back on a tk2d sprite, and hides the object when the card id is
 * null. Both sprite names get directSuffix appended.
 */
using UnityEngine;

public class CardBeh : MonoBehaviour {
    public tk2dSprite cardSprite;
    public string directSuffix;
    public void ShowCard(string cardID) {
        if (cardID == null) {
            gameObject.SetActive(false);
        } else {
            config.FightingCardConfig fightingCardConfig = config.Config.Instance().GetFightingCardConfig(cardID);
            // The sprite name is the card config's Iconcardpic plus directSuffix, looked up by
            // name in the sprite's own collection.
            cardSprite.SetSprite(cardSprite.Collection.GetSpriteIdByName(fightingCardConfig.Iconcardpic+directSuffix));
            gameObject.SetActive(true);
        }
    }

    public void ShowCardBack(string cardID) {
        if (cardID == null) {
            gameObject.SetActive(false);
        } else {
            cardSprite.SetSprite(cardSprite.Collection.GetSpriteIdByName("Battle_Icon_ChanceCardBack"+directSuffix));
            gameObject.SetActive(true);
        }
    }
}
