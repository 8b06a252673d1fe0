using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records earned achievements in the save and shows each one in turn on the achievement panel.
/// An achievement's name is also the name of its icon sprite.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public static AchievementManager Instance;

	public GameObject AchievementPanel;
	public UISprite AchievementIcon;
	public UILabel AchievementName;
	// Shows the diamonds an awarded achievement paid, empty otherwise
	public UILabel DiamondLabel;
	public float ShowTime = 3f;

	Queue<KeyValuePair<string, int>> Pending = new Queue<KeyValuePair<string, int>>();
	bool Showing;

	void Awake(){
		Instance = this;
	}

	void OnDisable(){
		// A stopped display loop starts again with the next achievement.
		Showing = false;
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}

	/// <summary>
	/// Records the achievement, saves and shows it.
	/// </summary>
	public void DisplayAchievement(string achievement){
		Record(achievement);
		DatabaseController.Instance.GetSaveSystem.SaveAll();
		Show(achievement, 0);
	}

	/// <summary>
	/// Records the achievement, pays its diamonds, saves and shows it, the first time it is earned.
	/// </summary>
	public void AwardAchievement(string achievement, int diamonds){
		if(DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains(achievement)){
			return;
		}
		Record(achievement);
		DatabaseController.Instance.GetSaveSystem.DiamondAmount += diamonds;
		DatabaseController.Instance.GetSaveSystem.SaveAll();
		Show(achievement, diamonds);
	}

	void Record(string achievement){
		if(!DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Contains(achievement)){
			DatabaseController.Instance.GetSaveSystem.EarnedAchievement.Add(achievement);
		}
	}

	void Show(string achievement, int diamonds){
		if(AchievementPanel == null){
			return;
		}
		Pending.Enqueue(new KeyValuePair<string, int>(achievement, diamonds));
		if(!Showing){
			StartCoroutine(ShowPending());
		}
	}

	IEnumerator ShowPending(){
		Showing = true;
		while(Pending.Count > 0){
			KeyValuePair<string, int> next = Pending.Dequeue();
			if(AchievementIcon != null){
				AchievementIcon.spriteName = next.Key;
			}
			if(AchievementName != null){
				AchievementName.text = next.Key;
			}
			if(DiamondLabel != null){
				DiamondLabel.text = next.Value > 0 ? "+" + next.Value : string.Empty;
			}

			NGUITools.SetActive(AchievementPanel, true);
			TweenAlpha.Begin(AchievementPanel, 0.3f, 1f);
			yield return new WaitForSeconds(ShowTime);
			TweenAlpha.Begin(AchievementPanel, 0.3f, 0f);
			yield return new WaitForSeconds(0.3f);
			NGUITools.SetActive(AchievementPanel, false);
		}
		Showing = false;
	}
}
