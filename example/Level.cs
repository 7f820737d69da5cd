// The level as a designer lays it out in the editor: the player rig, and each of the ten scripts on
// its own trigger or pickup with every public field it reads filled. Blank clips and a blank
// texture stand in for the art.
using UnityEngine;

public class Level{
	public const float frameTime = 1f / 64;	// exact in binary, so half-second waits end on a frame
	public GameObject player, head, music;
	public roomLightScript room;
	public bathroomLightScript bathroom;
	public spotlightIntensityScript spotlight;
	public doorUnlockScript unlock1;
	public doorOpenScript door1;
	public pickUpScript polaroid, item;
	public doorUnlockCueScript cue2;
	public doorOpenScript2 door2;
	public exitDoorScript exitDoor;
	public exitFadeScript fade;

	/// <summary>
	/// The engine's scene, coroutines and mouse axes and doorUnlockScript.door1UnlockTrue are all
	/// static. Each new Level clears them first, so a second Level, as each test builds, does not
	/// inherit the last one's objects, coroutines or unlocked door.
	/// </summary>
	public Level(){
		Engine.Reset();
		doorUnlockScript.door1UnlockTrue = 0;
		player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		player.transform.Rotate(0, 90, 0);
		player.AddComponent<CharacterMotor>();
		player.AddComponent<MouseLook>();
		head = new GameObject("Head");
		head.transform.parent = player.transform;
		head.AddComponent<MouseLook>();
		head.AddComponent<HeadBob>();

		room = Script<roomLightScript>("Room trigger");
		room.light1 = Lamp("Room light 1").gameObject;
		room.light2 = Lamp("Room light 2").gameObject;
		room.light3 = Lamp("Room light 3").gameObject;
		room.light4 = Lamp("Room light 4").gameObject;
		bathroom = Script<bathroomLightScript>("Bathroom trigger");
		// The fan plays through this source. Program and the tests read bathroom.audio.isPlaying,
		// which would throw if the component were missing.
		bathroom.gameObject.AddComponent<AudioSource>();
		bathroom.light1 = Lamp("Bathroom light 1").gameObject;
		bathroom.light2 = Lamp("Bathroom light 2").gameObject;
		bathroom.light3 = Lamp("Bathroom light 3").gameObject;
		bathroom.light4 = Lamp("Bathroom light 4").gameObject;
		bathroom.fan = new AudioClip();
		spotlight = Script<spotlightIntensityScript>("Spotlight trigger");
		spotlight.light1 = Lamp("Spotlight 1");
		// The starting intensities of 2 and 0 set where the shift begins: one frame after the
		// player leaves, the tests expect 2 - speed and speed.
		spotlight.light1.intensity = 2;
		spotlight.light2 = Lamp("Spotlight 2");
		spotlight.light2.intensity = 0;

		unlock1 = Audible<doorUnlockScript>("Door 1 unlock trigger");
		unlock1.doorObj = new GameObject("Door 1 latch");
		unlock1.doorSound = new AudioClip();
		door1 = Audible<doorOpenScript>("Door 1 trigger");
		door1.doorObj = new GameObject("Door 1");
		door1.doorSound = new AudioClip();

		polaroid = Pickup("Polaroid", new Vector3(2, 1, 5));
		item = Pickup("Item", new Vector3(-3, 0.5f, 8));
		cue2 = Audible<doorUnlockCueScript>("Door 2 unlock cue");
		cue2.doorObj = new GameObject("Door 2 latch");
		cue2.doorSound = new AudioClip();
		// The cue reads both pickups' objects and door 2 reads the cue's object, so the pickups
		// must be made before the cue, and the cue before door 2.
		cue2.polaroidTrigger = polaroid.gameObject;
		cue2.itemTrigger = item.gameObject;
		door2 = Audible<doorOpenScript2>("Door 2 trigger");
		door2.doorObj = new GameObject("Door 2");
		door2.doorSound = new AudioClip();
		door2.unlockTrigger = cue2.gameObject;

		exitDoor = Audible<exitDoorScript>("Exit trigger");
		exitDoor.exitDoor1 = new GameObject("Exit door");
		exitDoor.doorSound = new AudioClip();
		music = new GameObject("Background music");
		music.AddComponent<AudioSource>().Play();
		fade = Script<exitFadeScript>("Fade trigger");
		fade.fadeOutTexture = new Texture2D();
		fade.bckgrndMusic = music;
	}

	static T Script<T>(string name) where T : MonoBehaviour, new(){
		return new GameObject(name).AddComponent<T>();
	}

	static T Audible<T>(string name) where T : MonoBehaviour, new(){
		T script = Script<T>(name);
		// One-shot sounds go through this source, and its playedOnce list is what Program and the
		// tests count.
		script.gameObject.AddComponent<AudioSource>();
		return script;
	}

	static Light Lamp(string name){
		return new GameObject(name).AddComponent<Light>();
	}

	/// <summary>
	/// This is an instance method because it reads player and head, so it must run after the
	/// constructor has set them.
	/// </summary>
	pickUpScript Pickup(string name, Vector3 position){
		pickUpScript pickup = Audible<pickUpScript>(name);
		pickup.transform.position = position;
		pickup.transform.Rotate(0, 30, 0);
		pickup.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		// The tests cast GetComponent(typeof(Rigidbody)) and read isKinematic, so every pickup
		// needs one.
		pickup.gameObject.AddComponent<Rigidbody>();
		pickup.heldObject = pickup.gameObject;
		pickup.soundEffect = new AudioClip();
		pickup.scriptStop = player;
		pickup.bobStop = head;
		return pickup;
	}

	public void Frames(int count){
		// Each pass is one full engine frame of 1/64 s; a count of 0 or less runs none.
		for(int n = 0; n < count; n++) Engine.Frame(frameTime);
	}

	/// <summary>Turn about y in degrees, signed.</summary>
	public static float Yaw(GameObject g){
		Quaternion q = g.transform.rotation;
		// This half-angle form is exact only for a turn about y alone, as x and z are ignored.
		// Rotate(0, 90, 0) from identity gives q.y = q.w = sin 45°, so atan2 gives 45° and the
		// result is 90. Results lie in (-360, 360].
		return (float)(2 * System.Math.Atan2(q.y, q.w) * 180 / System.Math.PI);
	}
}
