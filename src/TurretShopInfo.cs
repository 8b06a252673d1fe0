/*
 * Holds inspector data for one turret in the shop: power, range, two prices and name label.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TurretShopInfo : MonoBehaviour {
	public ObscuredFloat Power;
	public ObscuredFloat Range;

	public ObscuredInt GoldAmount;
	public ObscuredInt DiamonAmount;
	public string StringTurretName;
	public UILabel TurretName;

}
