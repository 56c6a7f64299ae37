// Stand-in for the Unity engine's Object: Instantiate's copy, Destroy, and the rule that a
// destroyed object equals null.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		[System.NonSerialized] internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies a GameObject with all its children and every component's fields; references into
		/// the original hierarchy point at the copy's own objects. The copy is active at the root.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(source, null, map, sources);
			foreach(Component c in sources)
			{
				for(System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if(!f.IsDefined(typeof(System.NonSerializedAttribute), false))
						{
							f.SetValue(map[c], CopyValue(f.GetValue(c), map));
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.parentTransform = parent;
			if(parent != null)
			{
				parent.children.Add(copy.transform);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach(Component c in source.components)
			{
				if(!(c is Transform))
				{
					Component n = (Component)System.Activator.CreateInstance(c.GetType());
					copy.Attach(n);
					map[c] = n;
					sources.Add(c);
				}
			}
			foreach(Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map, sources);
			}
			return copy;
		}

		/// <summary>
		/// Serialized values are copied: lists and arrays element by element, serializable classes
		/// of the game by value, objects of the copied hierarchy replaced by their copies.
		/// </summary>
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if(!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			System.Array array = value as System.Array;
			if(array != null && array.Rank == 1)
			{
				System.Array n = (System.Array)array.Clone();
				for(int i = 0; i < n.Length; i++)
				{
					n.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return n;
			}
			IList list = value as IList;
			if(list != null && array == null)
			{
				IList n = (IList)System.Activator.CreateInstance(value.GetType());
				foreach(object e in list)
				{
					n.Add(CopyValue(e, map));
				}
				return n;
			}
			if(value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(System.SerializableAttribute), false) && value.GetType().Assembly != typeof(string).Assembly)
			{
				return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			}
			return value;
		}

		/// <summary>
		/// Destroys a GameObject and its children now, or after t seconds of game time. Destroying
		/// a destroyed object does nothing.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if(obj == null)
			{
				return;
			}
			if(t > 0f)
			{
				Engine.pendingDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
				return;
			}
			GameObject go = (GameObject)obj;
			if(go.transform.parentTransform != null)
			{
				go.transform.parentTransform.children.Remove(go.transform);
			}
			go.DestroyTree();
		}
	}
}
