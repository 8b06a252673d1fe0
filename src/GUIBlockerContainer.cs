/*
 * Runs a loading overlay that shows a random tip every five seconds while active, and switches its
 * first child off when the panel alpha reaches zero and back on once it rises.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GUIBlockerContainer : MonoBehaviour {

	public UILabel LoadingText;
	public UILabel TipText;
	UIPanel GetPanel;

	string[] ProTip = new string[]{
		"Build maze, make monsters work to get to your precious island heart.",
		"Missile turret is the ultimate anti air turret.",
		"Element abilities work BEST in enemy clusters. Use this to your advantage by slowing enemies down BEFORE they reach the Heart of the Island",
		"Turrets gets kill points if it successfully kills the monster.",
		"Upgrade your turrets as ofthen as you can."
	};

	void Start(){
		GetPanel = gameObject.GetComponent<UIPanel>();
		StartCoroutine(StartTip());
	}
	
	/// <summary>
	/// OnGUI can run several times a frame, so the child is only switched when its state differs.
	/// </summary>
	void OnGUI(){
		if (GetPanel.alpha <= 0 && transform.GetChild(0).gameObject.activeInHierarchy) {
			NGUITools.SetActive(transform.GetChild(0).gameObject, false);
		} else if (GetPanel.alpha > 0 && !transform.GetChild(0).gameObject.activeInHierarchy) {
			NGUITools.SetActive(transform.GetChild(0).gameObject, true);
		}	
	}

	IEnumerator StartTip(){
		while (gameObject.activeInHierarchy) {
			int RandTip = NGUITools.RandomRange(0,ProTip.Length-1);
			// The shown number is the array index, so tips are numbered from 0.
			TipText.text = "Pro Tip #"+RandTip+" "+ProTip[RandTip];
			yield return new WaitForSeconds(5);
		}
	}
}
