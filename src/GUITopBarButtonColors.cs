/*
 * Holds sprite and label references for a top bar button, plus a private last background color
 * field.
 */
using UnityEngine;

public class GUITopBarButtonColors : MonoBehaviour {

    public UISprite spSquareBase;
    public UISprite spLineBaseV;
    public UILabel icon;
    public UILabel text;
    Color lastBackGroundColor;
}
