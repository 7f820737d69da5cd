// One test a job of shared/JOBS.md, each on a fresh copy of the example's level. The engine
// stand-in and doorUnlockScript hold static state, so the tests stay in this one class, run in turn.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests{
	/// <summary>
	/// xUnit builds a new JobTests for each test, so every test gets its own Level, and the Level's
	/// constructor clears the static state.
	/// </summary>
	Level level = new Level();

	public JobTests(){
		// One frame runs first, so every script's Start has run before a test sends its first
		// message.
		level.Frames(1);
	}

	static void Send(MonoBehaviour script, string message){
		script.gameObject.SendMessage(message);
	}

	static void Click(pickUpScript pickup){
		Send(pickup, "OnMouseDown");
		Send(pickup, "OnMouseUp");
	}

	[Fact]
	public void RoomLightsFollowThePlayer(){
		roomLightScript room = level.room;
		GameObject[] lights = { room.light1, room.light2, room.light3, room.light4 };
		Send(room, "OnTriggerEnter");
		level.Frames(1);
		Assert.All(lights, g => Assert.True(g.active));
		Send(room, "OnTriggerExit");
		level.Frames(1);
		Assert.All(lights, g => Assert.False(g.active));
	}

	[Fact]
	public void BathroomLightsAndFanFollowThePlayer(){
		bathroomLightScript bathroom = level.bathroom;
		GameObject[] lights = { bathroom.light1, bathroom.light2, bathroom.light3, bathroom.light4 };
		Send(bathroom, "OnTriggerEnter");
		level.Frames(1);
		Assert.All(lights, g => Assert.True(g.active));
		Assert.True(bathroom.audio.isPlaying);
		Send(bathroom, "OnTriggerExit");
		level.Frames(1);
		Assert.All(lights, g => Assert.False(g.active));
		Assert.False(bathroom.audio.isPlaying);
	}

	[Fact]
	public void SpotlightShiftsBySpeedAfterThePlayerLeavesUntilEndIntensity(){
		spotlightIntensityScript spotlight = level.spotlight;
		Send(spotlight, "OnTriggerEnter");
		// The player enters and leaves before any frame runs, since the shift only starts after
		// the player has left.
		Send(spotlight, "OnTriggerExit");
		level.Frames(1);
		// From Level's starting 2 and 0, one frame moves each light by speed, checked to 4
		// decimals.
		Assert.Equal(2 - spotlight.speed, spotlight.light1.intensity, 4);
		Assert.Equal(spotlight.speed, spotlight.light2.intensity, 4);
		level.Frames(2100);
		// light2 ends less than one step above endIntensity, and the next frame leaves light1
		// unchanged, so the shift has stopped.
		Assert.InRange(spotlight.light2.intensity, spotlight.endIntensity, spotlight.endIntensity + spotlight.speed);
		float light1 = spotlight.light1.intensity;
		level.Frames(1);
		Assert.Equal(light1, spotlight.light1.intensity);
	}

	[Fact]
	public void FirstUnlockSetsTheFlagPlaysOnceAndTurnsTheLatch(){
		doorUnlockScript unlock = level.unlock1;
		Send(unlock, "OnTriggerEnter");
		level.Frames(1);
		Assert.Equal(1, doorUnlockScript.door1UnlockTrue);
		// One frame after entry the latch is at 0.5 degrees. After 30 more frames and a second
		// entry it is at -29.25, with still only one sound.
		Assert.Equal(0.5f, Level.Yaw(unlock.doorObj), 3);
		level.Frames(30);
		Send(unlock, "OnTriggerEnter");
		level.Frames(1);
		Assert.Single(unlock.audio.playedOnce);
		Assert.Equal(-29.25f, Level.Yaw(unlock.doorObj), 2);
	}

	[Fact]
	public void Door1StaysShutWhileLockedThenOpens(){
		doorOpenScript door = level.door1;
		Send(door, "OnTriggerEnter");
		level.Frames(40);
		Assert.Empty(door.audio.playedOnce);
		Assert.Equal(0, Level.Yaw(door.doorObj), 3);
		// The unlock and door messages are sent before any frame, unlock first, and 40 frames
		// later the door is at -89.6 degrees.
		Send(level.unlock1, "OnTriggerEnter");
		Send(door, "OnTriggerEnter");
		level.Frames(40);
		Assert.Single(door.audio.playedOnce);
		Assert.Equal(-89.6f, Level.Yaw(door.doorObj), 1);
	}

	[Fact]
	public void PickupIsHeldTurnedByTheMouseAndPutBack(){
		pickUpScript pickup = level.polaroid;
		Transform held = pickup.transform;
		Vector3 position = held.position, scale = held.localScale;
		Quaternion rotation = held.rotation;
		var controls = new[]{ level.player.GetComponent("CharacterMotor"), level.player.GetComponent("MouseLook"), level.head.GetComponent("MouseLook"), level.head.GetComponent("HeadBob") }.Cast<Behaviour>();
		Send(pickup, "OnMouseDown");
		level.Frames(1);
		Assert.Same(level.player.transform, held.parent);
		Assert.Equal(new Vector3(0, 3, -3), held.localPosition);
		Assert.Equal(scale * 2, held.localScale);
		Assert.True(((Rigidbody)pickup.gameObject.GetComponent(typeof(Rigidbody))).isKinematic);
		Assert.All(controls, c => Assert.False(c.enabled));
		Assert.True(pickup.itemHeld && pickup.gotPickedUp);

		Quaternion before = held.localRotation;
		Engine.axes["Mouse X"] = 1;
		Engine.axes["Mouse Y"] = 0.5f;
		level.Frames(1);
		Send(pickup, "OnMouseDown");
		// The turn is compared as text, so the stub's 3-decimal ToString absorbs float rounding.
		// It is the turn from one frame of Mouse X 1 and Mouse Y 0.5.
		Assert.Equal("(0.043, 0.087, -0.004, 0.995)", (Quaternion.Inverse(before) * held.localRotation).ToString());
		Assert.Single(pickup.audio.playedOnce);
		Assert.Equal(new Vector3(0, 3, -3), held.localPosition);

		Send(pickup, "OnMouseUp");
		// No frame runs after the release, so it must take effect within OnMouseUp itself.
		Assert.Null(held.parent);
		// Vector3 and Quaternion are plain structs here, so these Equal calls compare every field
		// exactly.
		Assert.Equal(position, held.position);
		Assert.Equal(rotation, held.rotation);
		Assert.Equal(scale, held.localScale);
		Assert.False(((Rigidbody)pickup.gameObject.GetComponent(typeof(Rigidbody))).isKinematic);
		Assert.All(controls, c => Assert.True(c.enabled));
		Assert.False(pickup.itemHeld);
		Assert.True(pickup.gotPickedUp);
	}

	[Fact]
	public void CueUnlocksOnlyAfterBothPickups(){
		doorUnlockCueScript cue = level.cue2;
		Click(level.polaroid);
		level.Frames(5);
		// One pickup is not enough: five frames later the flag is still 0 and no sound has played.
		Assert.Equal(0, cue.door1UnlockTrue);
		Assert.Empty(cue.audio.playedOnce);
		Click(level.item);
		level.Frames(1);
		// With both pickups taken the flag is 1 one frame later. The sound and the latch's -29.25
		// degrees come 30 frames after that, as for door 1's latch.
		Assert.Equal(1, cue.door1UnlockTrue);
		level.Frames(30);
		Assert.Single(cue.audio.playedOnce);
		Assert.Equal(-29.25f, Level.Yaw(cue.doorObj), 2);
	}

	[Fact]
	public void Door2StaysShutUntilItsCueThenOpens(){
		doorOpenScript2 door = level.door2;
		Send(door, "OnTriggerEnter");
		level.Frames(40);
		Assert.Empty(door.audio.playedOnce);
		Assert.Equal(0, Level.Yaw(door.doorObj), 3);
		Click(level.polaroid);
		Click(level.item);
		// This frame lets the cue set its flag before door 2 is entered.
		level.Frames(1);
		Send(door, "OnTriggerEnter");
		level.Frames(40);
		Assert.Single(door.audio.playedOnce);
		Assert.Equal(-89.6f, Level.Yaw(door.doorObj), 1);
	}

	[Fact]
	public void ExitDoorShutsNinetyDegreesInFiveFramesAndPlaysOnce(){
		exitDoorScript exit = level.exitDoor;
		Send(exit, "OnTriggerEnter");
		level.Frames(1);
		// The door is at 20 degrees after one frame. A second entry mid-turn neither restarts the
		// turn nor plays again, and the door then holds at 90.
		Assert.Equal(20, Level.Yaw(exit.exitDoor1), 3);
		Send(exit, "OnTriggerEnter");
		level.Frames(4);
		Assert.Equal(90, Level.Yaw(exit.exitDoor1), 3);
		level.Frames(5);
		Assert.Equal(90, Level.Yaw(exit.exitDoor1), 3);
		Assert.Single(exit.audio.playedOnce);
	}

	[Fact]
	public void FadeCoversTheScreenInTwoSecondsAndTheMusicStepsDown(){
		AudioSource music = level.music.audio;
		Send(level.fade, "OnTriggerEnter");
		// No frame has run, yet the volume is already 0.9, so the first step happens inside the
		// message itself.
		Assert.Equal(0.9f, music.volume, 4);
		level.Frames(32);	// half a second
		Assert.Equal(0.8f, music.volume, 4);
		var drawn = GUI.drawn.Single();
		// After half a second the overlay is drawn once, at alpha 0.27 and depth -1000, over the
		// whole screen.
		Assert.Equal(0.27f, drawn.color.a, 4);
		Assert.Equal(-1000, drawn.depth);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), drawn.position);
		// 88 more frames make 120 frames, or 1.875 s, which is still short of opaque. 8 more make
		// 128 frames, exactly 2 s, and alpha is then 1.
		level.Frames(88);
		Assert.True(GUI.drawn.Single().color.a < 1);
		level.Frames(8);
		Assert.Equal(1, GUI.drawn.Single().color.a);
		level.Frames(300);
		Assert.Equal(0.1f, music.volume, 4);
		Assert.Equal(1, GUI.drawn.Single().color.a);
	}
}
