/*
 * Fills an NGUI pop-up with one turret's stats and either an upgrade offer or a max marker.
 * Assigning GetTurretAI redraws it through ApplyStats; the upgrade and pack buttons hand the
 * action to the turret and return the pop-up to the "HudText" pool, whose despawn callback tells
 * the turret to reset its pop-up.
 */
using UnityEngine;
using UnityEngine.Events;
using PathologicalGames;

public class TurretPopup : MonoBehaviour {

	public TurretAI _GetTurretAI;

	public UISprite IconSprite;
	public UILabel KillLabel;
	public UILabel TurretName;
	public UIProgressBar PowerBar;
	public UIProgressBar RangeBar;
	public UIButton UpgradeButton;
	public UIButton PackedButton;

	public GameObject MaxSprite;
	public GameObject[] StarLevel;

	public TurretAI GetTurretAI
	{
		get
		{
			return _GetTurretAI;
		}
		set
		{
			_GetTurretAI = value;
			ApplyStats();
		}
	}

	void OnDespawned()
	{
		GetTurretAI.ResetPopup();
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	public void ApplyStats()
	{
		// KillTillNextLevel and DamagePerLevel are read at TurretLevel, so they need an entry for
		// each level reached, including 10.
		int TurretLevel = GetTurretAI.TurretLevel;

		IconSprite.spriteName = GetTurretAI.IconString;
		TurretName.text = IconSprite.spriteName;
		KillLabel.text = GetTurretAI.CurrentKill.ToString()+"/"+GetTurretAI.KillTillNextLevel[TurretLevel].ToString();
		// Example: a range of 50 fills the bar to 0.5, and damage 200 fills the power bar to 0.2.
		RangeBar.value = GetTurretAI.GetComponent<AreaTargetTracker>().range.x*0.01f;
		PowerBar.value = GetTurretAI.DamagePerLevel[TurretLevel]*0.001f;

		foreach(GameObject Star in StarLevel)
		{
			NGUITools.SetActive(Star, false);
		}

		// All stars are hidden first, then one per level is shown, so a level 3 turret shows the
		// first three.
		for(int i = 0; i < TurretLevel; i++)
		{
			NGUITools.SetActive(StarLevel[i], true);
		}


		if(TurretLevel <=9 && GetTurretAI.CurrentKill >= GetTurretAI.KillTillNextLevel[TurretLevel])
		{
			PoolManager.Pools["ProjectileAudio"].Spawn("TurretLevelUp",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
			// Example: 4 upgrade minutes give a gold cost of 600, which replaces the kill count in
			// yellow.
			int GoldCost= GetTurretAI.UpgradeMinutes[TurretLevel]*150;
			KillLabel.color = Color.yellow;
			KillLabel.text = GoldCost.ToString();
			UpgradeButton.GetComponent<BoxCollider>().enabled = true;
			UpgradeButton.GetComponent<UISprite>().color = Color.white;
			UpgradeButton.transform.localScale = Vector3.one;
			MaxSprite.transform.localScale = Vector3.zero;
			
		}else
		{
			PoolManager.Pools["ProjectileAudio"].Spawn("PopUp",GamePlayLogic.Instance.GameCamera.transform.localPosition,Quaternion.identity).GetComponent<AudioSource>().Play();
			KillLabel.color = Color.cyan;
			UpgradeButton.GetComponent<BoxCollider>().enabled = false;
			UpgradeButton.GetComponent<UISprite>().color = Color.grey;
			// From level 10 the upgrade button is shrunk away and the max marker is shown instead;
			// below it, a pop-up reused from the pool gets them back.
			if(TurretLevel >= 10)
			{
				UpgradeButton.transform.localScale = Vector3.zero;
				MaxSprite.transform.localScale = Vector3.one;
			}else
			{
				UpgradeButton.transform.localScale = Vector3.one;
				MaxSprite.transform.localScale = Vector3.zero;
			}

		}
		
	}

	public void SendToUpgrade()
	{
		GetTurretAI.UpGradeTurret();
		PoolManager.Pools["HudText"].Despawn(transform);
	}
	public void PackedTower()
	{
		GetTurretAI.PackingTurret();
		PoolManager.Pools["HudText"].Despawn(transform);
	}
}
