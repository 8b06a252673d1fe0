/*
 * Drains a radial sprite to show a turret's downtime, then revives the turret, refills the sprite
 * and returns itself to the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;

public class DisableTimer : MonoBehaviour {

	public UISprite RadialSprite;
	public TurretAI GetTurretAI;


	public void StartTimer(){
		StartCoroutine(StartRadial());
	}

	IEnumerator StartRadial(){
		while (RadialSprite.fillAmount > 0){
			// 0.001 per frame empties a full sprite in about 1000 frames, so the wait depends on
			// frame rate.
			RadialSprite.fillAmount -= 0.001f;
			yield return new WaitForEndOfFrame();
		}
		
		GetTurretAI.Revive();
		RadialSprite.fillAmount = 1;
		PoolManager.Pools["HudText"].Despawn(transform, 0.5f);
	}
}
