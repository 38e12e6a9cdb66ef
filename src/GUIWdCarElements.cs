/*
 * Holds inspector references to the arrow widgets and to rank and progress labels, with no logic
 * of its own.
 */
using UnityEngine;

public class GUIWdCarElements : MonoBehaviour 
{
    public UIWidget btLeftArrow;
    public UIWidget btRightArrow;


    public UILabel lbIRInfo;

	public UILabel lbActualRank;
	public UILabel lbNextRank;
    public UILabel lbTrialProgress;
}
