// Stand-in for the Unity engine's player loop: the scene's objects, one frame at a time, trigger
// contacts and what the screen shows. It is not the engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> screen = new List<string>();
		public static bool quit;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset(){
			objects.Clear();
			touching.Clear();
			quit = false;
		}
		public static List<T> All<T>() where T : Component {
			return objects.SelectMany(o => o.components).OfType<T>().ToList();
		}
		/// <summary>
		/// Start for each component not yet started (also those a Start creates), the trigger check,
		/// Update of each component, then OnGUI.
		/// </summary>
		public static void Frame(){
			screen.Clear();
			for(List<Component> fresh; (fresh = All<Component>().FindAll(c => !c.started)).Count > 0;){
				foreach(Component component in fresh){
					component.started = true;
					Send(component, "Start");
				}
			}
			Triggers();
			foreach(Component component in All<Component>()) Send(component, "Update");
			foreach(Component component in All<Component>()) Send(component, "OnGUI");
		}
		/// <summary>
		/// Calls a message, a method of the component's own found by name, where it has one.
		/// </summary>
		internal static void Send(Component component, string message, params object[] args){
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) method.Invoke(component, args);
		}
		/// <summary>
		/// Colliders are unit boxes; a trigger that starts to overlap another collider tells both
		/// objects once, and again only after they have parted.
		/// </summary>
		static void Triggers(){
			List<Collider> colliders = All<Collider>();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Collider a = colliders[i], b = colliders[j];
					Vector3 p = a.transform.position, q = b.transform.position;
					bool overlap = (a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
						&& System.Math.Abs(p.x - q.x) < 1 && System.Math.Abs(p.y - q.y) < 1 && System.Math.Abs(p.z - q.z) < 1;
					if(!overlap){
						touching.Remove((a, b));
					}else if(touching.Add((a, b))){
						foreach(Component component in a.gameObject.components.ToList()) Send(component, "OnTriggerEnter", b);
						foreach(Component component in b.gameObject.components.ToList()) Send(component, "OnTriggerEnter", a);
					}
				}
			}
		}
	}
}
