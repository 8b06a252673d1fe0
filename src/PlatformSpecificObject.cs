/*
 * Shows its GameObject on Awake only when Android is ticked; the other flags are never read.
 */
using UnityEngine;

public class PlatformSpecificObject : MonoBehaviour
{
	public bool PC;
	public bool Mac;
	public bool WebPlayer;
	public bool WebGL;
	public bool SamsungTV;
	public bool Android;
	public bool IOS;
	public bool Amazon;


	//Business Logics
	private void Awake()
	{
		NGUITools.SetActive(this.gameObject, Android);
	}
}
