// Stand-in for the Unity engine's objects and components (Unity is not on these machines): only what the scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null check; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;

		/// <summary>
		/// Copies are shallow: each component is MemberwiseClone'd, so reference fields are shared
		/// with the original, and children are not copied, unlike Unity, which clones the whole
		/// hierarchy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.activeSelf = original.activeSelf;
			foreach (Component c in original.components)
				if (!(c is Transform))
					copy.Attach (c.Clone ());
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Object => (T) FindObjectOfType (typeof (T));

		public static Object FindObjectOfType (Type type) => Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// A tag no active object carries gives null here; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.building || was == activeInHierarchy)
				return;
			if (value)
				Engine.Enable (this);
			else
				Engine.routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			Attach (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (!Engine.building && activeInHierarchy)
				Engine.Enable (c);
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Send (b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		internal Component Clone () => (Component) MemberwiseClone ();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Engine.Start (this, routine, null);

		public void StartCoroutine (string methodName) => Engine.Start (this, (IEnumerator) Engine.Method (this, methodName).Invoke (this, null), methodName);

		public void StopCoroutine (IEnumerator routine) => Engine.routines.RemoveAll (r => r.body == routine);

		public void StopCoroutine (string methodName) => Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);

		public void Invoke (string methodName, float time) => Engine.Invoke (this, methodName, time);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 eulerAngles => rotation.eulerAngles;

		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public Transform GetChild (int index) => children [index];
	}

	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where (g => g.activeInHierarchy && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Collider : Component
	{
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing: there is no sound device here.</summary>
	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
	}

	public class Event
	{
	}
}
