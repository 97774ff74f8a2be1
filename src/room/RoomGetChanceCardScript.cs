using UnityEngine;

/// <summary>
/// Shows the chance card the player got in the room; choosing it runs the callback that keeps it.
/// </summary>
public class RoomGetChanceCardScript : MonoBehaviour
{
    public delegate void SelectGetCardDele();

    public UIPanel getCardPanel;
    public GetCardAgainPanel getCardAgainPanel;
    public UISprite cardSprite;

    private SelectGetCardDele selectGetCard;

    /// <summary>
    /// The handler calls this only for a successful draw, so status is not read.
    /// </summary>
    public void ShowCard(string cardConfigId, int status, SelectGetCardDele callback)
    {
        selectGetCard = callback;
        cardSprite.spriteName = config.Config.Instance().GetFightingCardConfig(cardConfigId).Iconcardpic;
        getCardPanel.gameObject.SetActive(true);
    }

    public void SelectCardClick()
    {
        getCardPanel.gameObject.SetActive(false);
        selectGetCard();
    }
}
