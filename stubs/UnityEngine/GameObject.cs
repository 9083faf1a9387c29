// Stands in for part of Unity: GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene = true;
		readonly Transform transformComponent;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			Engine.register(this);
			transformComponent = (Transform)addComponent(typeof(Transform), false);
		}

		public Transform transform {
			get {
				if (destroyedFlag) {
					throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
				}
				return transformComponent;
			}
		}

		public bool activeSelf {
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy {
			get { return activeSelfFlag && (transformComponent.parentTransform == null || transformComponent.parentTransform.gameObject.activeInHierarchy); }
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) {
				Engine.wake(this);
			}
		}

		internal Component addComponent(Type type, bool wake) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (!(c is Transform)) {
				Serialization.applyDefaults(c, 0);
			}
			Engine.register(c);
			if (wake) {
				Engine.wake(this);
			}
			return c;
		}

		public Component AddComponent(Type type) {
			return addComponent(type, true);
		}

		public T AddComponent<T>() where T : Component {
			return (T)addComponent(typeof(T), true);
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyedFlag);
		}

		public T GetComponent<T>() {
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string typeName) {
			return components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyedFlag);
		}

		/// <summary>
		/// This searches inactive objects too, unlike Unity, which returns a component only from an
		/// active object here or below.
		/// </summary>
		public Component GetComponentInChildren(Type type) {
			Component own = GetComponent(type);
			if (own != null) {
				return own;
			}
			foreach (Transform child in transformComponent.children) {
				Component found = child.gameObject.GetComponentInChildren(type);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(string typeName) {
			return owner.GetComponent(typeName);
		}

		public Component GetComponentInChildren(Type type) {
			return owner.GetComponentInChildren(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) {
		}
	}
}
