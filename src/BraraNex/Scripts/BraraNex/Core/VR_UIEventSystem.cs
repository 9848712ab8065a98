/*
 * Subscribes at Start to vehicle attachment events and spawns a name label at each newly attached
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VR_UIEventSystem:MonoBehaviour{

	[SerializeField] private TextMessageUI attachmentEventUIPrefab;

	public void Start(){
		VR_GameSystem.Inst.Events.OnVehicleAttach.AddListener(OnVehicleAttach);
	}

	public void OnVehicleAttach(AttachmentEventInfo aei){
		
		var go = aei.slot.gameObject;
		var message = Object.Instantiate(attachmentEventUIPrefab,go.transform.position,Quaternion.identity);
		// Parenting after spawning keeps the label at the slot's position, then moves it with the
		// slot.
		message.transform.SetParent(go.transform);
		message.text.text = aei.attachment.vehicle.vehicleName;

	}
}
