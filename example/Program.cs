// The start: plays the engine's and the player's part through the level, job by job, and prints
// what the scripts changed. The scripts' print calls go to the engine's log on standard error.
using System;
using System.Linq;
using UnityEngine;

public static class Program{
	/// <summary>
	/// The Level is built during Program's static initialization, before Main runs, and its
	/// constructor resets the engine's static state.
	/// </summary>
	static Level level = new Level();

	public static void Main(){
		// One frame first, so that Engine.Frame calls every script's Start before any message
		// arrives.
		level.Frames(1);
		roomLightScript room = level.room;
		Send(room, "OnTriggerEnter", 1);
		Say("1 room: in, lights " + Lights(room.light1, room.light2, room.light3, room.light4));
		Send(room, "OnTriggerExit", 1);
		Say("1 room: out, lights " + Lights(room.light1, room.light2, room.light3, room.light4));

		bathroomLightScript bath = level.bathroom;
		Send(bath, "OnTriggerEnter", 1);
		Say("2 bathroom: in, lights " + Lights(bath.light1, bath.light2, bath.light3, bath.light4) + ", fan playing " + bath.audio.isPlaying);
		Send(bath, "OnTriggerExit", 1);
		Say("2 bathroom: out, lights " + Lights(bath.light1, bath.light2, bath.light3, bath.light4) + ", fan playing " + bath.audio.isPlaying);

		spotlightIntensityScript spot = level.spotlight;
		Send(spot, "OnTriggerEnter", 1);
		Say($"3 spotlight: in 1 frame, light1 {spot.light1.intensity:0.000}, light2 {spot.light2.intensity:0.000}");
		// 2100 frames of 1/64 s are about 33 s, which is long enough for light2 to reach its end
		// value.
		Send(spot, "OnTriggerExit", 2100);
		Say($"3 spotlight: out, 2100 frames on, light1 {spot.light1.intensity:0.000}, light2 {spot.light2.intensity:0.000}");

		// Door 1 is tried before its unlock trigger, while the flag is still 0, so the tests
		// expect it to stay shut and silent here.
		Send(level.door1, "OnTriggerEnter", 40);
		Say($"5 door 1 locked: {Door(level.door1, level.door1.doorObj)}");
		Send(level.unlock1, "OnTriggerEnter", 0);
		Say($"4 unlock 1: flag {doorUnlockScript.door1UnlockTrue}, latch turns{Turns(level.unlock1.doorObj, 20)}");
		// A second entry shows that the unlock sound is not played again.
		Send(level.unlock1, "OnTriggerEnter", 1);
		Say($"4 unlock 1 again: {Door(level.unlock1, level.unlock1.doorObj)}");
		Send(level.door1, "OnTriggerEnter", 40);
		Say($"5 door 1 unlocked: {Door(level.door1, level.door1.doorObj)}");

		PickUp(level.polaroid);
		Send(level.door2, "OnTriggerEnter", 40);
		Say($"7 cue, one pickup taken: flag {level.cue2.door1UnlockTrue}, {Door(level.cue2, level.cue2.doorObj)}");
		Say($"8 door 2 locked: {Door(level.door2, level.door2.doorObj)}");
		PickUp(level.item);
		// These frames let the cue react to the second pickup before its state is printed.
		level.Frames(20);
		Say($"7 cue, both taken: flag {level.cue2.door1UnlockTrue}, {Door(level.cue2, level.cue2.doorObj)}");
		Send(level.door2, "OnTriggerEnter", 40);
		Say($"8 door 2 unlocked: {Door(level.door2, level.door2.doorObj)}");

		Send(level.exitDoor, "OnTriggerEnter", 0);
		Send(level.exitDoor, "OnTriggerEnter", 0);
		Say($"9 exit door: sounds {level.exitDoor.audio.playedOnce.Count}, turns{Turns(level.exitDoor.exitDoor1, 7)}");

		AudioSource music = level.music.audio;
		// No frame is run, so any change printed here happened inside the message itself.
		Send(level.fade, "OnTriggerEnter", 0);
		Say($"10 fade: music volume {music.volume:0.#} at once");
		for(int n = 1; n <= 10; n++){
			level.Frames(32);
			// 32 frames are half a second, so ten steps make five seconds. Single throws unless
			// exactly one texture was drawn in the last frame, because GUI.drawn is cleared at the
			// start of every frame.
			var drawn = GUI.drawn.Single();
			Say($"10 fade: {n * 0.5f} s, music volume {music.volume:0.#}, alpha {drawn.color.a:0.###} over {drawn.position.width}x{drawn.position.height} at depth {drawn.depth}");
		}
	}

	static void Say(string line){
		Console.WriteLine(line);
	}

	/// <summary>The player's walk or click, then that many frames.</summary>
	static void Send(MonoBehaviour script, string message, int frames){
		// SendMessage calls the method on each script of the object at once, and a coroutine it
		// returns runs to its first yield before any of the frames.
		script.gameObject.SendMessage(message);
		level.Frames(frames);
	}

	static string Lights(params GameObject[] lights){
		return string.Join(" ", lights.Select(g => g.active ? "on" : "off"));
	}

	static string Door(MonoBehaviour script, GameObject door){
		return $"sounds {script.audio.playedOnce.Count}, at {Level.Yaw(door):0.##} degrees";
	}

	/// <summary>The turn about y of each of that many frames, and the sum.</summary>
	static string Turns(GameObject door, int frames){
		string turns = "";
		// Each entry is one frame's change in Yaw. For example, yaws of 0, 0.5 and 1 print " 0.5
		// 0.5, 1 in all".
		float start = Level.Yaw(door), last = start;
		for(int n = 0; n < frames; n++){
			level.Frames(1);
			float now = Level.Yaw(door);
			turns += $" {now - last:0.##}";
			last = now;
		}
		return $"{turns}, {last - start:0.##} in all";
	}

	static void PickUp(pickUpScript pickup){
		Transform held = pickup.transform;
		string name = pickup.gameObject.name;
		Send(pickup, "OnMouseDown", 1);
		Say($"6 {name} clicked: {Held(pickup)}, local position {held.localPosition}, position {held.position}");
		Quaternion before = held.localRotation;
		// The mouse axes are set for exactly one frame and cleared after it, so Input.GetAxis
		// reads 0 in every later frame.
		Engine.axes["Mouse X"] = 1;
		Engine.axes["Mouse Y"] = 0.5f;
		level.Frames(1);
		Engine.axes.Clear();
		// A second press while the item is held; the tests expect no second sound and no change of
		// local position.
		Send(pickup, "OnMouseDown", 1);
		// Inverse(before) * localRotation is the turn made in that one frame, relative to the pose
		// before it.
		Say($"6 {name} turned by mouse X 1, Y 0.5, clicked again: turn {Quaternion.Inverse(before) * held.localRotation}, {Held(pickup)}");
		Send(pickup, "OnMouseUp", 1);
		Say($"6 {name} released: {Held(pickup)}, position {held.position}, rotation {held.rotation}, gotPickedUp {pickup.gotPickedUp}");
	}

	static string Held(pickUpScript pickup){
		Transform held = pickup.transform;
		// The components are looked up by type name, and all four must exist: a missing one gives
		// null, and reading enabled on it below would throw.
		var controls = new[]{ pickup.scriptStop.GetComponent("CharacterMotor"), pickup.scriptStop.GetComponent("MouseLook"), pickup.bobStop.GetComponent("MouseLook"), pickup.bobStop.GetComponent("HeadBob") };
		return $"sounds {pickup.audio.playedOnce.Count}, held {pickup.itemHeld}, parent {(held.parent == null ? "none" : held.parent.gameObject.name)}, scale {held.localScale}, "
			+ $"kinematic {((Rigidbody)pickup.gameObject.GetComponent(typeof(Rigidbody))).isKinematic}, controls on {controls.Count(c => ((Behaviour)c).enabled)} of 4";
	}
}
