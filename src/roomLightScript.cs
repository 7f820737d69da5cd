/*
 * Keeps four light objects on while inside is 1, the same way bathroomLightScript does but without
 * the sound. Update rewrites every light each frame, so the lights always follow the last trigger
 * enter or exit.
 */
using UnityEngine;
using System;

[Serializable]
public class roomLightScript : MonoBehaviour{

	public GameObject light1;
	public GameObject light2;
	public GameObject light3;
	public GameObject light4;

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
	}
	
	public virtual void OnTriggerExit(){
	// Any collider leaving sets inside to 0, even if another is still inside.
	inside = 0;
	}
}
