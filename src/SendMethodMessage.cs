/*
 * On enable, sends MessageString to SendToMessage when WhenToTrigger is OneEnable; the other
 * values trigger nothing here.
 */
using UnityEngine;

public class SendMethodMessage : MonoBehaviour {

	public _WhenToTrigger WhenToTrigger = _WhenToTrigger.OneEnable;
	public enum _WhenToTrigger{
		OneEnable,
		OnDisable,
		OnClick
	}



	public GameObject SendToMessage;
	public string MessageString;

	void OnEnable(){
		if (WhenToTrigger == _WhenToTrigger.OneEnable) {
			SendToMessage.SendMessage (MessageString);
		}
	
	}

}
