/*
 * Holds label and sprite references for the player's currencies, levels and progress bar.
 */
using UnityEngine;

public class GUIWdPlayerInfo : MonoBehaviour {

	public UILabel lbHardCurrency;
	public UILabel lbSoftCurrency;
    public UILabel lbTickets;
	public UILabel lbActualLevel;
	public UILabel lbNextLevel;
	public UILabel lbProgress;
	public UISprite spProgress;
}
