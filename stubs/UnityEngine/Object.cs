// Stands in for part of Unity: UnityEngine.Object, with Instantiate, Destroy and the scene lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static int lastInstanceId;
		readonly int instanceId = ++lastInstanceId;
		string objectName = "";
		internal bool destroyedFlag;

		/// <summary>The instance id, as Unity's: hash tables of objects then list them the same way on every run.</summary>
		public override int GetHashCode() {
			return instanceId;
		}

		/// <summary>
		/// Reference identity only, so a destroyed object does not equal null here, unlike Unity,
		/// whose Equals treats it as null.
		/// </summary>
		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool isNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyedFlag;
		}

		public static bool operator ==(Object a, Object b) {
			if (isNull(a) || isNull(b)) {
				return isNull(a) && isNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !isNull(o);
		}

		/// <summary>
		/// The short type name, unlike Unity, which uses the full name, such as
		/// "UnityEngine.Camera".
		/// </summary>
		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.findComponents(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Component> found = Engine.findComponents(type).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static void Destroy(Object obj) {
			Engine.destroyLater(obj);
		}

		/// <summary>Clones a GameObject (or a component's GameObject) with its children into the scene.</summary>
		public static Object Instantiate(Object original) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			Engine.cloning++;
			try {
				clone = cloneObject(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
					if (pair.Key is Component && !(pair.Key is Transform)) {
						Serialization.copyFields(pair.Key, pair.Value, map);
					}
				}
			} finally {
				Engine.cloning--;
			}
			clone.name = source.name + "(Clone)";
			Engine.wake(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject cloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelfFlag = source.activeSelfFlag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			if (parent != null) {
				clone.transform.parentTransform = parent;
				parent.children.Add(clone.transform);
				clone.transform.localPosition = source.transform.localPosition;
				clone.transform.localRotation = source.transform.localRotation;
			} else {
				clone.transform.localPosition = source.transform.position;
				clone.transform.localRotation = source.transform.rotation;
			}
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				map[c] = clone.addComponent(c.GetType(), false);
			}
			foreach (Transform child in source.transform.children.ToList()) {
				cloneObject(child.gameObject, clone.transform, map);
			}
			return clone;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	/// <summary>What Unity's serializer would store of a component: defaults on creation and copies on Instantiate.</summary>
	static class Serialization {
		static bool isSerializableClass(Type t) {
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool isSerializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			if (t.IsArray) {
				return t.GetArrayRank() == 1 && isSerializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				return isSerializable(t.GetGenericArguments()[0]);
			}
			return t == typeof(GUIStyle) || t == typeof(RectOffset) || t == typeof(GUIStyleState) || isSerializableClass(t);
		}

		internal static IEnumerable<FieldInfo> fields(Type t) {
			for (Type current = t; current != null && current != typeof(Component) && current != typeof(object); current = current.BaseType) {
				foreach (FieldInfo f in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) {
						continue;
					}
					if (isSerializable(f.FieldType)) {
						yield return f;
					}
				}
			}
		}

		internal static void applyDefaults(object target, int depth) {
			if (depth > 7) {
				return;
			}
			foreach (FieldInfo f in fields(target.GetType())) {
				if (f.GetValue(target) != null || f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType)) {
					continue;
				}
				object value = null;
				Type t = f.FieldType;
				if (t == typeof(string)) {
					value = "";
				} else if (t.IsArray) {
					value = Array.CreateInstance(t.GetElementType(), 0);
				} else {
					value = Activator.CreateInstance(t);
					if (isSerializableClass(t)) {
						applyDefaults(value, depth + 1);
					}
				}
				f.SetValue(target, value);
			}
		}

		internal static void copyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in fields(from.GetType())) {
				f.SetValue(to, copyValue(f.GetValue(from), map));
			}
		}

		static object copyValue(object value, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			if (value is Object) {
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) {
					copy.SetValue(copyValue(source.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) {
					copy.Add(copyValue(item, map));
				}
				return copy;
			}
			object result = Activator.CreateInstance(value.GetType());
			copyFields(value, result, map);
			return result;
		}
	}
}
