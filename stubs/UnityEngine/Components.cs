// Stand-in for the Unity engine's built-in components and assets that the game's scripts call:
// Animation, Camera (with visibility), Renderer, Material, Shader, Texture, GUIText, GUI,
// AudioSource and AudioClip. Nothing is drawn or heard; their state is kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string firstClip;
		string playing;
		float playStart;

		public void AddClip(string clipName, float length)
		{
			AnimationState state = new AnimationState();
			state.length = length;
			clips[clipName] = state;
			if(firstClip == null)
			{
				firstClip = clipName;
			}
		}

		/// <summary>
		/// Null for a clip the object does not have.
		/// </summary>
		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				return clips.TryGetValue(clipName, out state) ? state : null;
			}
		}

		public bool Play()
		{
			return firstClip != null && Play(firstClip);
		}

		public bool Play(string clipName)
		{
			if(!clips.ContainsKey(clipName))
			{
				return false;
			}
			playing = clipName;
			playStart = Time.time;
			return true;
		}

		public bool IsPlaying(string clipName)
		{
			return playing == clipName && Time.time < playStart + clips[clipName].length;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect = (float)Screen.width / Screen.height;

		float TanHalfFov { get { return (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * TanHalfFov * aspect, (2f * position.y / Screen.height - 1f) * TanHalfFov, 1f);
			return new Ray(transform.position, transform.rotation * local.normalized);
		}

		/// <summary>
		/// Pixels from the bottom left; z is the depth in front of the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalfFov * aspect) + 1f) * 0.5f * Screen.width, (local.y / (local.z * TanHalfFov) + 1f) * 0.5f * Screen.height, local.z);
		}

		bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
		}

		/// <summary>
		/// A renderer whose position comes into an enabled camera's view sends OnBecameVisible to
		/// the scripts on its object.
		/// </summary>
		internal static void SendVisibility()
		{
			List<Camera> cameras = new List<Camera>();
			List<Renderer> renderers = new List<Renderer>();
			foreach(GameObject g in Engine.objects)
			{
				if(g.activeInHierarchy)
				{
					Camera c = g.GetComponent<Camera>();
					if(c != null && c.enabled)
					{
						cameras.Add(c);
					}
					Renderer r = g.GetComponent<Renderer>();
					if(r != null)
					{
						renderers.Add(r);
					}
				}
			}
			foreach(Renderer r in renderers)
			{
				bool visible = cameras.Exists(c => c.Sees(r.transform.position));
				if(visible && !r.visible && !r.destroyed)
				{
					r.gameObject.SendMessage("OnBecameVisible", null);
				}
				r.visible = visible;
			}
		}
	}

	public class Renderer : Component
	{
		Material instance;
		[System.NonSerialized] internal bool visible;

		/// <summary>
		/// Made on first read.
		/// </summary>
		public Material material
		{
			get
			{
				if(instance == null)
				{
					instance = new Material();
				}
				return instance;
			}
			set { instance = value; }
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
	}

	public class Shader : Object
	{
		public static Shader Find(string shaderName)
		{
			Shader shader = new Shader();
			shader.name = shaderName;
			return shader;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class GUIText : Behaviour
	{
		public Color color;
	}

	public static class GUI
	{
		/// <summary>
		/// The last box drawn, as a screen would show it.
		/// </summary>
		public static Rect lastBox;

		public static void Box(Rect position, Texture image)
		{
			lastBox = position;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// There is no sound device here: playing starts nothing.
		/// </summary>
		public void Play()
		{
		}
	}
}
