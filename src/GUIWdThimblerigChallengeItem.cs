/*
 * Fills a card's name and amount labels from a prize. The amount becomes text by concatenating it
 * with an empty string.
 */
using UnityEngine;

[System.Serializable]
public class GUIWdThimblerigChallengeItem : MonoBehaviour{
	
	[Header("Image")]
	public UISprite spIcon;
	public UISprite spIconHover;
    [Header("Labels")]
	public UILabel lbName;
    public UILabel lblAmount;

    public void UpdatePrizeOpen(Prize roulettePrice)
	{
		lbName.text = roulettePrice.name;
        lblAmount.text = roulettePrice.amount + "";
	}
}
