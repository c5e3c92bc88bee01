// Stand-in for the Unity engine: only the types and members that the game's scripts call, written
// from those calls, so that they build and run here. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public float this[int axis]{
			get{return axis == 0 ? x : axis == 1 ? y : z;}
		}
	}
	public struct Quaternion {}
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction;
		}
	}
	public struct RaycastHit {
		public Collider collider;
	}
	public enum KeyCode {LeftArrow, RightArrow, Escape};

	public class Object {
		public virtual string name { get; set; }
		public static Object Instantiate(Object original){
			Transform from = ((GameObject)original).transform;
			return Instantiate(original, from.position, from.rotation);
		}
		/// <summary>
		/// Copies a GameObject with its components; each copied component gets its Awake at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component component in source.components){
				Component clone = (Component)component.MemberwiseClone();
				clone.started = false;
				copy.Add(clone);
			}
			return copy;
		}
	}
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public GameObject(string name){
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}
		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name);
		}
		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}
		public T AddComponent<T>() where T : Component, new() {
			return (T)Add(new T());
		}
		public Component AddComponent(string className){
			return Add((Component)Activator.CreateInstance(Type.GetType("UnityEngine." + className)));
		}
		internal Component Add(Component component){
			component.gameObject = this;
			components.Add(component);
			Engine.Send(component, "Awake");
			return component;
		}
	}
	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform {
			get{return gameObject.transform;}
		}
		public string tag {
			get{return gameObject.tag;}
			set{gameObject.tag = value;}
		}
		public override string name {
			get{return gameObject.name;}
		}
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		public Component GetComponent(string className){
			return gameObject.components.Find(c => c.GetType().Name == className);
		}
	}
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}
	public class MonoBehaviour : Component {}
	public class Collider : Component {
		public bool isTrigger;
	}
	public class BoxCollider : Collider {}
	public class Texture2D : Object {}
	public class AudioClip : Object {}
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play(){
			isPlaying = true;
		}
		public void Stop(){
			isPlaying = false;
		}
	}
	public class Camera : Component {
		public static Camera mainCamera {
			get{return Engine.All<Camera>().FirstOrDefault();}
		}
		/// <summary>
		/// An orthographic view along +z from the camera, 100 pixels to a unit around the screen's centre.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position){
			Vector3 offset = new Vector3((position.x - Screen.width / 2) / 100f, (position.y - Screen.height / 2) / 100f, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}
	}
	public static class Physics {
		/// <summary>
		/// The nearest collider, each a unit box around its transform, that the ray passes through.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit){
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(Collider collider in Engine.All<Collider>()){
				float near = 0, far = float.MaxValue;
				for(int axis = 0; axis < 3; axis++){
					float from = ray.origin[axis] - collider.transform.position[axis], step = ray.direction[axis];
					if(step == 0){
						if(Math.Abs(from) >= 0.5f) far = -1;
						continue;
					}
					float enter = (-0.5f - from) / step, leave = (0.5f - from) / step;
					near = Math.Max(near, Math.Min(enter, leave));
					far = Math.Min(far, Math.Max(enter, leave));
				}
				if(near <= far && near < nearest){
					nearest = near;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}
	public static class Time {
		public static float deltaTime;
	}
	public static class Screen {
		public const int width = 800, height = 600;
	}
	public static class Mathf {
		public static float Abs(float f){
			return Math.Abs(f);
		}
		public static float Round(float f){
			return (float)Math.Round(f);
		}
		public static int RoundToInt(float f){
			return (int)Math.Round(f);
		}
	}
	public static class Application {
		public static void Quit(){
			Engine.quit = true;
		}
	}
	public static class Resources {
		/// <summary>
		/// A texture named after the file when Resources/path.png stands beside the program, else null.
		/// </summary>
		public static Object Load(string path){
			if(!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
			return new Texture2D { name = Path.GetFileName(path) };
		}
	}
	/// <summary>
	/// Strings kept in a plain text file in the working folder, one "key<tab>value" a line.
	/// </summary>
	public static class PlayerPrefs {
		public const string file = "playerprefs.txt";
		static Dictionary<string, string> Read(){
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if(File.Exists(file)){
				foreach(string line in File.ReadAllLines(file)){
					string[] pair = line.Split('\t', 2);
					prefs[pair[0]] = pair[1];
				}
			}
			return prefs;
		}
		public static string GetString(string key){
			string value;
			return Read().TryGetValue(key, out value) ? value : "";
		}
		public static void SetString(string key, string value){
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}
	public class GUIStyle {
		public static GUIStyle none = new GUIStyle();
	}
	/// <summary>
	/// Rects count from the top left. What is drawn is noted by texture name in Engine.screen.
	/// </summary>
	public static class GUI {
		public static bool Button(Rect position, Texture2D image, GUIStyle style){
			Engine.screen.Add("[" + image.name + "]");
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.mouseUp && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
		public static void DrawTexture(Rect position, Texture2D image){
			Engine.screen.Add(image.name);
		}
	}
	/// <summary>
	/// Set by the start for each frame; mousePosition counts y from the bottom, as in the engine.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseUp;
		public static KeyCode? keyDown, keyUp;
		public static bool GetKeyDown(KeyCode key){
			return keyDown == key;
		}
		public static bool GetKeyUp(KeyCode key){
			return keyUp == key;
		}
		public static bool GetMouseButton(int button){
			return button == 0 && mouseHeld;
		}
	}
}
