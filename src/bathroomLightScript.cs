/*
 * Lights four objects and plays this object's AudioSource while something is inside the trigger.
 * Update copies inside onto the lights every frame, so any collider leaving switches everything
 * off.
 */
using UnityEngine;
using System;

[Serializable]
public class bathroomLightScript : MonoBehaviour{
	public GameObject light1;
	public GameObject light2;
	public GameObject light3;
	public GameObject light4;
	public AudioClip fan;

	public int inside;

	public virtual void Update(){

		if(inside == 1){
			light1.active = true;
			light2.active = true;
			light3.active = true;
			light4.active = true;
		}
		
		else{
			light1.active = false;
			light2.active = false;
			light3.active = false;
			light4.active = false;
		}

	}
	
	public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(){
			inside = 1;
			audio.Play();
	}
	
	public virtual void OnTriggerExit(){
			inside = 0;
			audio.Stop();
	}
}
