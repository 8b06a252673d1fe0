// Stand-in for Energy Bar Toolkit's EnergyBar: keeps the bar's current value between its minimum and maximum.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public int valueCurrent = 50;
	public int valueMin = 0;
	public int valueMax = 100;

	public void SetValueCurrent(int value)
	{
		valueCurrent = Mathf.Clamp(value, valueMin, valueMax);
	}
}
