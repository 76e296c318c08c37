using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's V$ ("EarnedVDollar"); whatever changes the balance calls VDUpdate.
/// </summary>
public class CashManager : MonoBehaviour {
	public Text VDTxt;

	void Start () {
		VDUpdate();
	}

	public void VDUpdate()
	{
		VDTxt.text = PlayerPrefs.GetInt("EarnedVDollar").ToString();
	}
}
