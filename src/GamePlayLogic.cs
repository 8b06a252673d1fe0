using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game scene's world: its cameras, path finder and building grid, where placed turrets and
/// blocks are put, the heart that monsters walk to and the turrets they may attack.
/// </summary>
public class GamePlayLogic : MonoBehaviour {

	public static GamePlayLogic Instance;

	public Camera GameCamera;
	public Camera GuiCamera;
	public AstarPath GetPath;
	public BoxGrid GetGrid = new BoxGrid();

	// Parents of placed turrets and placed blocks
	public Transform PlayerOWN;
	public Transform PlayerOWNBlocks;
	public Transform HeartOfIsland;

	// Interface roots swapped between layers when a turret is mounted
	public GameObject GameGUI;
	public GameObject TurretGUI;

	// Turrets that monsters may attack on their way to the heart
	public List<Transform> AttackAbleTurrets = new List<Transform>();

	// Set when something has been placed on the map
	public bool MapChange;

	void Awake(){
		Instance = this;
	}

	void Start(){
		if(GetPath == null){
			GetPath = AstarPath.active;
		}
	}

	void OnDestroy(){
		if(Instance == this){
			Instance = null;
		}
	}

	public void AddToAttackable(Transform turret){
		if(!AttackAbleTurrets.Contains(turret)){
			AttackAbleTurrets.Add(turret);
		}
	}

	public void RemoveFromAttackable(Transform turret){
		AttackAbleTurrets.Remove(turret);
	}
}
