using UnityEngine;
using System;

[Serializable]
public class pickUpScript : MonoBehaviour{
	public float pickupDistance 	= 3.0f;
	public GameObject heldObject;
	public bool itemHeld;
	public float objectDistX;
	public float objectDistY 		= 3;
	public float objectDistZ 		= 3;
	private GameObject hand; 
	public AudioClip soundEffect;
	public GameObject scriptStop;		// the object containing the character motor and mouselook scripts
	public GameObject bobStop;			// the object containing the headbob and mouselook scripts
	public Vector3 objLocation;			// the true location of the object
	public Quaternion objRotation;		// the true rotation of the object
	public Vector3 objScale;			// the true scale of the object
	public float speed 				= 1.0f;
	public float sensitivityX 		= 10.0f;
	public float sensitivityY 		= 10.0f;
	public int resize 				= 2;
	public bool gotPickedUp;
	
	public virtual void Start() {
		hand = GameObject.FindWithTag("Player");
		// Snapshot taken before any pickup so OnMouseUp can put the object back; changes made
		// after Start are not restored.
		objLocation = heldObject.transform.position; // take the position, rotation and scale values of the object and save them in these three variables before the player picks it up
		objRotation = heldObject.transform.rotation;
		objScale = heldObject.transform.localScale;
		
	}
	public virtual void Update(){
		if(itemHeld) // If the item is held by the player...
		heldObject.transform.Rotate(Input.GetAxis("Mouse Y") * sensitivityY, Input.GetAxis("Mouse X") * sensitivityX, 0); // ...allow it to rotate with mouse movement
	}
	
	public virtual void OnMouseDown(){
		if(!itemHeld){ // If the item isn't held by the player and they click it...
		audio.PlayOneShot(soundEffect);									// play the sound effect attached to this script
		// Parenting makes localPosition relative to the player, so the object follows the view.
		heldObject.transform.parent = GameObject.FindWithTag("Player").transform;
		((Rigidbody)heldObject.GetComponent(typeof(Rigidbody))).isKinematic = true;
		// Z is negated, so objectDistZ is given as a positive distance.
		Vector3 distance = new Vector3(objectDistX,objectDistY,-objectDistZ);
		heldObject.transform.localPosition = distance;
		// Scales from the saved scale, not the current one, so resize 2 always gives double the
		// original size.
		heldObject.transform.localScale = objScale * resize;							// changes the size of the object when held

		((Behaviour)scriptStop.GetComponent("CharacterMotor")).enabled = false;		// disable the scripts causing the viewport to move
		((Behaviour)scriptStop.GetComponent("MouseLook")).enabled = false;			// this stops being able to rotate the camera when holding an object
		((Behaviour)bobStop.GetComponent("MouseLook")).enabled = false;
		((Behaviour)bobStop.GetComponent("HeadBob")).enabled = false;
		
		itemHeld = true;												// sets the check as true so it can't be picked up more than once
		// gotPickedUp is never reset, so door unlock scripts still see it as true after the object
		// is dropped.
		gotPickedUp = true;
		}
	}
	
	public virtual void OnMouseUp(){
		heldObject.transform.parent = null;
		((Rigidbody)heldObject.GetComponent(typeof(Rigidbody))).isKinematic = false;
		((Behaviour)scriptStop.GetComponent("CharacterMotor")).enabled = true; 		// resumes the script execution 
		((Behaviour)scriptStop.GetComponent("MouseLook")).enabled = true;
		((Behaviour)bobStop.GetComponent("HeadBob")).enabled = true;
		((Behaviour)bobStop.GetComponent("MouseLook")).enabled = true;
		
		// Restoring the snapshot undoes the held position, mouse rotation and enlarged scale.
		heldObject.transform.position = objLocation; // returns the position, rotation and scale values of the object to what they were before the player picked it up
		heldObject.transform.rotation = objRotation;
		heldObject.transform.localScale = objScale;

		itemHeld = false;												// resets the variable in the script so that it can be used again
	}
}
