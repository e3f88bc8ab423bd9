/*
 * Holds the labels, sprites and panels of one upgrade entry for other code to fill; it has no
 * logic.
 */
using UnityEngine;

public class UpgradeItem : MonoBehaviour {

	public GameObject BottomFullparent;
	public GameObject BottomNoneparent;
	public UILabel FullCurrentValue;
	public UILabel CurrentValue;
	public UILabel NextValue;
	public UISprite UpgradeType;
	public UILabel UpgradePrice;
	public UILabel level;
	public GameObject MaxLevel;
}
