/*
 * Unlocks a door when both pickUpScript objects have been picked up, by polling their flags each
 * frame. It then plays the sound, swings the door and sets door1UnlockTrue, which doorOpenScript2
 * reads.
 */
using UnityEngine;
using System;

[Serializable]
public class doorUnlockCueScript : MonoBehaviour{
	public int door1UnlockTrue;
	public int openDoor;
	public GameObject doorObj;
	public AudioClip doorSound;
	public int rotTot;
	public float rotAmt;
	public GameObject polaroidTrigger;
	public GameObject itemTrigger;
	public pickUpScript polaroid;
	public pickUpScript item;

	public doorUnlockCueScript(){
		rotTot = 35;
		rotAmt = 0.5f;
	}
	
	public virtual void Start(){
		polaroid = (pickUpScript)polaroidTrigger.GetComponent("pickUpScript");
		item = (pickUpScript)itemTrigger.GetComponent("pickUpScript");
	}
	
	public virtual void Update(){
		// pickUpScript never clears gotPickedUp, so both items must have been picked up at some
		// point, not held together.
		if(item.gotPickedUp && polaroid.gotPickedUp && openDoor == 0){
			audio.PlayOneShot(doorSound);
			openDoor = 1;
			door1UnlockTrue = 1;
		}
		
		if(openDoor == 1 && rotTot > 0){
			doorObj.transform.Rotate(new Vector3(0, rotAmt, 0));
			rotTot = (int)(rotTot + rotAmt);
			rotAmt -= 0.25f;
		}
	}
}
