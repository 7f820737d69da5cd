/*
 * Unlocks and swings a door the first time its trigger is entered, setting the static flag that
 * doorOpenScript checks.
 */
using UnityEngine;
using System;

[Serializable]
public class doorUnlockScript : MonoBehaviour{
	public static int door1UnlockTrue;
	public int openDoor;
	public GameObject doorObj;
	public AudioClip doorSound;
	public int rotTot;
	public float rotAmt;

	public doorUnlockScript(){
		rotTot = 35;
		rotAmt = 0.5f;
	}

	public virtual void Update(){
		if(openDoor == 1 && rotTot > 0){
			doorObj.transform.Rotate(new Vector3(0, rotAmt, 0));
			// rotTot is an int, so the cast truncates. (int)35.5 and (int)35.25 stay 35 while the
			// door turns +0.5 then +0.25 degrees; from the fourth frame rotAmt is negative, so it
			// turns back and (int)34.75 gives 34.
			rotTot = (int)(rotTot + rotAmt);
			rotAmt -= 0.25f;
		}
	}
	
	public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(){
		if(openDoor == 0){
			audio.PlayOneShot(doorSound);
			openDoor = 1;
			door1UnlockTrue = 1;
		}
	}
}
