/*
 * Shuts the exit door once, on the first entry into the trigger, playing the sound and rotating
 * the door in Update.
 */
using UnityEngine;
using System;

[Serializable]
public class exitDoorScript : MonoBehaviour{
	public int shut;
	public GameObject exitDoor1;
	public AudioClip doorSound;
	public int rotTot;
	public int rotAmt;

	public exitDoorScript(){
		rotTot = 90;
		rotAmt = 20;
	}
	
	public virtual void Update(){
		// Steps of 20, 19, 18, 17 and 16 degrees total exactly 90, bringing rotTot to 0 after five
		// frames.
		if(shut == 1 && rotTot > 0){
			exitDoor1.transform.Rotate(new Vector3(0, rotAmt, 0));
			rotTot -= rotAmt;
			if(rotAmt > 1)
			rotAmt -= 1;
		}
	}
	
	public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(){
		if(shut == 0){
			audio.PlayOneShot(doorSound);
			shut = 1;
		}
	}
}
