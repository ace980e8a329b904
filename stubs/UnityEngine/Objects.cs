// Stand-in for the Unity engine, which can't be had here: objects, components, messages,
// coroutines and the frame that the engine plays. Only what the scripts, the example and the
// tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Yielded by a coroutine to resume it at the end of the frame.</summary>
	public class WaitForEndOfFrame { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

		/// <summary>Clones a GameObject, or a component's GameObject returning the clone's matching component.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var clone = source.Clone(null);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Enable();
			return original is Component component ? clone.components[source.components.IndexOf(component)] : clone;
		}

		/// <summary>Removes the object, with its children, at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.pendingDestroy.Add(obj);

		/// <summary>The components of that type on active objects.</summary>
		public static Object[] FindObjectsOfType(Type type) => Engine.Live<Component>().Where(type.IsInstanceOfType).ToArray<Object>();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			Enable();
		}

		/// <summary>OnEnable for the behaviours of this object and of its children, when active.</summary>
		internal void Enable()
		{
			if (!activeInHierarchy)
				return;
			Send("OnEnable", null);
			foreach (var child in transform.children.ToArray())
				child.gameObject.Enable();
		}

		public Component AddComponent(string className) => AddComponent(typeof(Component).Assembly.GetType("UnityEngine." + className));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(required.type))
					AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				Engine.Call(behaviour, "OnEnable", null);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (var component in components.Skip(1))
				copy.components.Add(component.CloneTo(copy));
			foreach (var child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		/// <summary>Calls the method on every enabled behaviour here; true when one has it.</summary>
		internal bool Send(string method, object value)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
					if (behaviour.enabled)
						received |= Engine.Call(behaviour, method, value);
			return received;
		}

		internal bool Broadcast(string method, object value)
		{
			bool received = Send(method, value);
			foreach (var child in transform.children.ToArray())
				received |= child.gameObject.Broadcast(method, value);
			return received;
		}

		internal void Remove()
		{
			destroyed = true;
			foreach (var component in components)
				component.destroyed = true;
			foreach (var child in transform.children)
				child.gameObject.Remove();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent(typeof(Collider)) as Collider;
		public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;
		public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
		public Animation animation => GetComponent(typeof(Animation)) as Animation;
		public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
		public Camera camera => GetComponent(typeof(Camera)) as Camera;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public bool CompareTag(string tag) => gameObject.tag == tag;

		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		/// <summary>Calls the method on this object and its active children.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!gameObject.Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("BroadcastMessage " + methodName + " has no receiver on " + gameObject.name);
		}

		internal virtual Component CloneTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine at once to its first yield; it resumes at the end of the frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.endOfFrame.Add((this, routine));
		}

		internal override Component CloneTo(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CloneTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.FromToRotation(Vector3.forward, value);
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
	}

	/// <summary>The host's side: it plays the frames, in the engine's order.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> endOfFrame = new List<(MonoBehaviour, IEnumerator)>();

		internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>Calls a message method by name; one that returns IEnumerator runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour behaviour, string method, object value)
		{
			var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found == null)
				return false;
			var result = found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : new[] { value }, null);
			if (result is IEnumerator routine)
				behaviour.StartCoroutine(routine);
			return true;
		}

		/// <summary>Start for the behaviours not started yet, else the method, on the enabled behaviours of active objects.</summary>
		static void Run(string method)
		{
			foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started != (method == "Start"))
				{
					behaviour.started = true;
					Call(behaviour, method, null);
				}
		}

		/// <summary>One frame: time, physics, Start, Update, OnGUI, visibility, end of frame, destroys.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Physics.Step();
			Run("Start");
			Run("Update");
			GUI.drawn.Clear();
			Run("OnGUI");
			Renderer.UpdateVisibility();
			var routines = endOfFrame;
			endOfFrame = new List<(MonoBehaviour, IEnumerator)>();
			foreach (var (owner, routine) in routines)
				if (owner && routine.MoveNext())
					endOfFrame.Add((owner, routine));
			foreach (var obj in pendingDestroy)
				if (obj is GameObject gameObject && gameObject)
				{
					gameObject.transform.parent?.children.Remove(gameObject.transform);
					gameObject.Remove();
				}
				else if (obj is Component component)
				{
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			pendingDestroy.Clear();
		}

		/// <summary>Empties the scene and starts time again, as a new run does.</summary>
		public static void Reset()
		{
			objects.Clear();
			pendingDestroy.Clear();
			endOfFrame.Clear();
			Time.time = 0;
			Physics.Reset();
			PlayerPrefs.Reload();
			Input.Set(new KeyCode[0], null);
			Input.Set(new KeyCode[0], null); // nothing held now nor the frame before
			Screen.lockCursor = false;
			Screen.showCursor = true;
		}
	}
}
