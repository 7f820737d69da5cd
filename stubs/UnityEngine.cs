// Stand-in for the Unity engine: only the members that src/ calls, and Engine, the host's part
// that the example plays. AudioSource and GUI only keep what was played and drawn. A parent's scale
// is not applied to its children. No physics, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine{
	public class Object{
		public static void Destroy(Object obj, float t){
			Engine.StartCoroutine(null, Destroying(obj, t));
		}

		static IEnumerator Destroying(Object obj, float t){
			yield return new WaitForSeconds(t);
			// A component passed to Destroy is left in place here, since only a GameObject is
			// removed from the scene; Unity removes the component from its object.
			Engine.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object{
		public string name, tag;
		public bool active = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new(){
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type){
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public AudioSource audio{ get{ return (AudioSource)GetComponent(typeof(AudioSource)); } }

		public static GameObject FindWithTag(string tag){
			// A tag that no object carries gives null here whether or not it is defined; Unity
			// throws for a tag that is not defined in the project.
			return Engine.scene.FirstOrDefault(g => g.tag == tag && Engine.Live(g));
		}

		/// <summary>Calls the method of that name on each script of this object.</summary>
		public void SendMessage(string methodName){
			foreach(var s in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(s, methodName);
		}
	}

	public class Component : Object{
		public GameObject gameObject;
		public Transform transform{ get{ return gameObject.transform; } }
		public AudioSource audio{ get{ return gameObject.audio; } }
	}

	public class Behaviour : Component{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour{
		internal bool started;

		public static void print(object message){
			Console.Error.WriteLine(message);
		}
	}

	public class Transform : Component{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;

		// Reparenting keeps the world position and rotation, as the engine does.
		public Transform parent{
			get{ return parentTransform; }
			set{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position{
			get{ return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set{ localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation{
			get{ return parent == null ? localRotation : parent.rotation * localRotation; }
			set{ localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		/// <summary>Turns about its own axes: z, then x, then y degrees.</summary>
		public void Rotate(Vector3 eulerAngles){
			localRotation = localRotation * Quaternion.Axis(eulerAngles.y, 0, 1, 0) * Quaternion.Axis(eulerAngles.x, 1, 0, 0) * Quaternion.Axis(eulerAngles.z, 0, 0, 1);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle){
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}
	}

	public struct Vector3{
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString(){
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity{ get{ return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion Axis(float degrees, float x, float y, float z){
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q){ return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public override string ToString(){
			return string.Format("({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w);
		}
	}

	public class AudioClip : Object{}
	public class Texture2D : Object{}

	public class AudioSource : Behaviour{
		public float volume = 1;
		public bool isPlaying;
		public List<AudioClip> playedOnce = new List<AudioClip>();

		/// <summary>
		/// isPlaying stays true until Stop, with or without a clip; in Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
		public void PlayOneShot(AudioClip clip){ playedOnce.Add(clip); }
	}

	public class Light : Behaviour{
		public float intensity = 1;
	}

	public class Rigidbody : Component{
		public bool isKinematic;
	}

	public struct Color{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI{
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		/// <summary>What was drawn this frame, with the colour and depth it was drawn at.</summary>
		public static List<(Rect position, Texture2D image, Color color, int depth)> drawn = new();

		public static void DrawTexture(Rect position, Texture2D image){
			if(Event.current.type == EventType.Repaint) drawn.Add((position, image, color, depth));
		}
	}

	public enum EventType{ Layout, Repaint }

	public class Event{
		public static Event current = new Event();
		public EventType type;
	}

	public static class Screen{
		public static int width = 1280, height = 720;
	}

	public static class Time{
		public static float deltaTime;
	}

	public static class Mathf{
		public static float Clamp01(float value){ return value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	public static class Input{
		public static float GetAxis(string axisName){
			float value;
			// An axis with no entry reads 0 here, while Unity throws for an axis that is not set
			// up in its input settings.
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public class WaitForSeconds{
		internal float seconds;

		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	/// <summary>The host's part: the scene, the mouse axes, messages, coroutines and frames.</summary>
	public static class Engine{
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Routine> routines = new List<Routine>();

		class Routine{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static void Reset(){
			scene.Clear();
			axes.Clear();
			routines.Clear();
			GUI.drawn.Clear();
		}

		public static bool Live(GameObject g){
			return g.active && scene.Contains(g) && (g.transform.parent == null || Live(g.transform.parent.gameObject));
		}

		/// <summary>Calls a script's method by name; an IEnumerator it returns runs as a coroutine.</summary>
		public static void Call(MonoBehaviour script, string methodName){
			// Only a public method with no parameters is found here. A private Update, or an
			// OnTriggerEnter that takes a Collider, is never called, whereas Unity calls both.
			var method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
			var routine = method == null ? null : method.Invoke(script, null) as IEnumerator;
			if(routine != null) StartCoroutine(script, routine);
		}

		/// <summary>Runs the routine to its first yield now; a WaitForSeconds holds it for that much frame time.</summary>
		public static void StartCoroutine(MonoBehaviour owner, IEnumerator body){
			var r = new Routine{ owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r){
			if(!r.body.MoveNext()) routines.Remove(r);
			else r.wait = r.body.Current is WaitForSeconds ? ((WaitForSeconds)r.body.Current).seconds : 0;
		}

		static MonoBehaviour[] Scripts(){
			return scene.Where(Live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
		}

		/// <summary>One frame of deltaTime seconds: Start once before a script's first Update, then
		/// Update, coroutines and OnGUI (a layout event, then a repaint), on the enabled scripts of
		/// active objects.</summary>
		public static void Frame(float deltaTime){
			Time.deltaTime = deltaTime;
			GUI.drawn.Clear();
			foreach(var s in Scripts().Where(s => !s.started)){
				s.started = true;
				Call(s, "Start");
			}
			foreach(var s in Scripts()) Call(s, "Update");
			foreach(var r in routines.ToArray()){
				// A coroutine whose object is not live is only skipped and resumes once the object
				// is live again; Unity stops the coroutines of a deactivated object.
				if(r.owner != null && !Live(r.owner.gameObject)) continue;
				r.wait -= deltaTime;
				if(r.wait <= 0) Step(r);
			}
			foreach(var type in new[]{ EventType.Layout, EventType.Repaint }){
				Event.current.type = type;
				foreach(var s in Scripts()) Call(s, "OnGUI");
			}
		}
	}
}
