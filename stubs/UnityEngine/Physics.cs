// Stand-in for the Unity engine's physics, kept plain: every collider is an axis-aligned box. A pair
// that starts to overlap, one of them a trigger, gets OnTriggerEnter on both objects' scripts, and
// Raycast returns the nearest box hit.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal Vector3 Min { get { return transform.position + center - Size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + Size * 0.5f; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 Size { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> ActiveColliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach(GameObject g in Engine.objects)
			{
				// Only an object's first collider counts in this stub, unlike Unity, where each
				// collider takes part.
				Collider c = g.GetComponent<Collider>();
				if(c != null && g.activeInHierarchy)
				{
					colliders.Add(c);
				}
			}
			return colliders;
		}

		static Transform Root(Transform t)
		{
			return t.parent == null ? t : Root(t.parent);
		}

		internal static void SendTriggers()
		{
			List<Collider> colliders = ActiveColliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if(a.destroyed || b.destroyed || !(a.isTrigger || b.isTrigger) || Root(a.transform) == Root(b.transform))
					{
						continue;
					}
					Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
					if(aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z)
					{
						KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
						now.Add(pair);
						if(!touching.Contains(pair))
						{
							a.gameObject.SendMessage("OnTriggerEnter", b);
							if(!b.destroyed)
							{
								b.gameObject.SendMessage("OnTriggerEnter", a);
							}
						}
					}
				}
			}
			touching = now;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			hit.distance = float.MaxValue;
			foreach(Collider c in ActiveColliders())
			{
				// Slab test: the ray's entry and exit along each axis.
				float near = 0f, far = float.MaxValue;
				Vector3 min = c.Min, max = c.Max;
				for(int axis = 0; axis < 3; axis++)
				{
					if(Mathf.Abs(ray.direction[axis]) < 1e-8f)
					{
						if(ray.origin[axis] < min[axis] || ray.origin[axis] > max[axis])
						{
							far = -1f;
						}
						continue;
					}
					float t1 = (min[axis] - ray.origin[axis]) / ray.direction[axis];
					float t2 = (max[axis] - ray.origin[axis]) / ray.direction[axis];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				// A box holding the ray's origin is hit at distance 0 in this stub, unlike Unity,
				// whose raycasts miss colliders they start inside.
				if(near <= far && near < hit.distance)
				{
					hit.collider = c;
					hit.distance = near;
				}
			}
			return hit.collider != null;
		}
	}
}
