// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform): only what the game's scripts call and what the example needs to build
// a scene. GameObject.Find sees active objects only; Transform.Find looks at direct children,
// inactive too. A child moves and turns with its parent (scale is not applied to positions).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		public virtual string name { get => ownName; set => ownName = value; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal readonly int scene = Engine.sceneNumber;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.startCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		Quaternion ownRotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting it keeps the local position and rotation, so they count from the new parent.</summary>
		public Transform parent
		{
			get => parentTransform;
			// Unlike Unity, whose parent setter keeps the world position and rotation and
			// recomputes the local ones, this only moves the Transform between the children lists.
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Quaternion localRotation { get => ownRotation; set => ownRotation = value.normalized; }

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.normalized;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only a direct child with exactly that name is found. Unity's Transform.Find also takes a
		/// slash-separated path to reach deeper children.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position) {
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}
	}
}
