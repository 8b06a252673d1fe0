using UnityEngine;
using PathologicalGames;

/// <summary>
/// Sits on an area effect (the "FreezeShards" particles): when spawned it sends Message to every
/// monster within Radius, then goes back to its pool after LifeTime seconds.
/// </summary>
public class AreaEffectMessage : MonoBehaviour {

	public float Radius = 5f;
	public string Message = "ApplyFreezeSlow";
	public string PoolName = "Particles";
	public float LifeTime = 3f;

	void OnSpawned(){
		foreach(EnemiesAI enemy in FindObjectsOfType<EnemiesAI>()){
			if(Vector3.Distance(enemy.transform.position, transform.position) <= Radius){
				enemy.SendMessage(Message, SendMessageOptions.DontRequireReceiver);
			}
		}
		PoolManager.Pools[PoolName].Despawn(transform, LifeTime);
	}
}
