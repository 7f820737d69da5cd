/*
 * On first trigger entry, moves intensity from light1 to light2 until light2 reaches endIntensity.
 * No handler here sets inside back, so the shift keeps going.
 */
using UnityEngine;
using System;

[Serializable]
public class spotlightIntensityScript : MonoBehaviour{
	public Light light1;
	public Light light2;
	public int inside;
	public float endIntensity;
	public float speed;
	
	public spotlightIntensityScript(){
		endIntensity = 2;
		speed = 0.001f;
	}

	public virtual void Update(){
	
	print(light1.intensity);

		if(inside == 1 && light2.intensity < endIntensity){
			// The step is per frame: going from intensity 1 to 2 takes 1000 frames.
			light1.intensity = light1.intensity - speed;
			light2.intensity = light2.intensity + speed;
		}
	}
	
	public virtual void Start(){
	}
	
	public virtual void OnTriggerEnter(){
	inside = 1;
	}
}
