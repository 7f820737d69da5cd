using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class exitFadeScript : MonoBehaviour{
	public Texture2D fadeOutTexture;	// the texture that will fade in to view
	public float fadeSpeed = 0.5f;		// the speed the fade will occur
	public AudioSource music;			// the music source
	public int i;						// integer for music volume decrease loop
	public int trigger;					// set to 1 once the player enters the trigger
	public int drawDepth = -1000;		// what texture is in front of which 
	public GameObject bckgrndMusic;		// the asset/game object the music source is in
	private float alpha = 0.02f;	// Alpha value
	private float fadeDir = 1;		// direction of the fade
	
	/// <summary>
	/// Runs as a coroutine; the volume drops from 0.9 to 0.1 in half-second steps, about 4.5
	/// seconds in all, and is never set to zero here.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(){
		trigger = 1;
		music = bckgrndMusic.audio; // obtain the audio source from the handle of bckgrndMusic
		
		 for(i = 9; i > 0; i--){ // while i is greater than 0 decrease by a factor of 1
            music.volume = i * 0.1f; // adjust the music volume
            yield return new WaitForSeconds (0.5f); // wait for half a second
        }
	}
	
	public virtual void OnGUI(){
		if (trigger == 1){ // If the trigger is activated
		// With fadeSpeed 0.5, alpha climbs from 0.02 to 1 in about two seconds, whatever the frame
		// rate: it steps once a frame, on the repaint, as OnGUI also runs for layout and input events.
		if (Event.current.type == EventType.Repaint)
			alpha = alpha + (fadeDir * fadeSpeed) * Time.deltaTime; // alpha increases
		alpha = Mathf.Clamp01(alpha); // clamp alpha between 0 and 1
		
		print(alpha) ; // debug to check it works
		Color col = GUI.color; // take the current GUI colour
		col.a = alpha; // set the alpha of the texture
		 
		GUI.color = col; // color texture to be transparent
		// Lower depth draws on top, so -1000 keeps the fade texture over other GUI.
		GUI.depth = drawDepth; // set the texture in front of other textures
	 
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture); // draw texture to fill the whole screen
		if (alpha > 1)
			Destroy(this.gameObject, 0); // when alpha is greater than one kill the object this scipt is in
		}
	}
	
	public virtual void fadeIn(){
	fadeDir = -1;
	}
	
	public virtual void fadeOut(){
	fadeDir = 1;
	}
	
	/// <summary>
	/// fadeDir defaults to 1 already; fadeIn would reverse the fade by making alpha fall.
	/// </summary>
	public virtual void Start(){
	fadeOut(); // set the texture to fade out
	}
}
