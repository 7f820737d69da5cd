/*
 * Opens a door once: it waits for doorUnlockScript's static flag to be set, then plays the sound
 * on entry and swings the door in Update.
 */
using UnityEngine;
using System;

[Serializable]
public class doorOpenScript : MonoBehaviour{
	public static int door1UnlockTrue;
	public int openDoor;
	public GameObject doorObj;
	public AudioClip doorSound;
	public float rotTot;
	public float rotAmt;

	public doorOpenScript(){
		rotTot = 85;
		rotAmt = -0.5f;
	}

	public virtual void Update(){
		// Each step grows by 0.2 (-0.5, -0.7, -0.9...), so the door stops after about 28 frames
		// and roughly 89.6 degrees.
		if(openDoor == 1 && rotTot > 0){
			doorObj.transform.Rotate(new Vector3(0, rotAmt, 0));
			rotTot += rotAmt;
				rotAmt -= 0.2f;
		}
	}
	
	public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(){
		if(doorUnlockScript.door1UnlockTrue == 1 && openDoor == 0){
			openDoor = 1;
			audio.PlayOneShot(doorSound);
		}
	}
}
