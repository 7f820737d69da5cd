// Stand-ins for the player rig's scripts from Unity's Standard Assets. pickUpScript only finds them
// by name and switches them on and off, so each is empty here.
using UnityEngine;

public class CharacterMotor : MonoBehaviour{}
public class MouseLook : MonoBehaviour{}
public class HeadBob : MonoBehaviour{}
