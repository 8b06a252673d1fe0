using UnityEngine;
using PathologicalGames;

/// <summary>
/// Sits on a turret's projectile (its EventTrigger prefab) and tells the monster it hits which
/// turret fired it, so EnemiesAI can show the damage and credit the kill to that turret.
/// </summary>
public class ProjectileFlight : MonoBehaviour {

	TurretAI _ShooterAI;

	/// <summary>
	/// The turret that owns the fire controller which sent this projectile. A prefab is shared by
	/// every turret of its kind, so the controller that fired this copy decides; a turret set from
	/// outside is the answer only when no controller is known.
	/// </summary>
	public TurretAI ShooterAI {
		get{
			EventTrigger trigger = GetComponent<EventTrigger>();
			if(trigger != null && trigger.fireController != null){
				TurretAI turret = trigger.fireController.GetComponentInParent<TurretAI>();
				if(turret != null){
					return turret;
				}
			}
			return _ShooterAI;
		}
		set{_ShooterAI = value;}
	}
}
