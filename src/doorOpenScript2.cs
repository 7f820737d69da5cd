/*
 * Opens a door the way doorOpenScript does, but unlocks through the doorUnlockCueScript on
 * unlockTrigger.
 */
using UnityEngine;
using System;

[Serializable]
public class doorOpenScript2 : MonoBehaviour{
	public int openDoor;
	public GameObject doorObj;
	public AudioClip doorSound;
	public float rotTot;
	public float rotAmt;
	public GameObject unlockTrigger;
	public doorUnlockCueScript unlock;
	
	public doorOpenScript2(){
		rotTot = 85;
		rotAmt = -0.5f;
	}

	public virtual void Update(){
		if(openDoor == 1 && rotTot > 0){
			doorObj.transform.Rotate(new Vector3(0, rotAmt, 0));
			rotTot += rotAmt;
				rotAmt -= 0.2f;
		}
	}
	
	public virtual void Start(){
		// The lookup is by type name and runs before the first trigger, so unlockTrigger must
		// carry that component or OnTriggerEnter fails on a null unlock.
		unlock = (doorUnlockCueScript)unlockTrigger.GetComponent("doorUnlockCueScript");
	}
	
	public virtual void OnTriggerEnter(){
		// openDoor == 0 makes the sound play only once, however many times the trigger is entered.
		if(unlock.door1UnlockTrue == 1 && openDoor == 0){
			openDoor = 1;
			audio.PlayOneShot(doorSound);
		}
	}
}
