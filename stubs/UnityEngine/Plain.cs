// Stands in for the plain parts of the Unity engine: rendering, audio, animation, physics, input,
// screen and cameras, Android and social platform calls, attributes and platform values. They hold
// their state and draw, play, hit and press nothing (an Animator's motions run on the clock; a key
// is down only when the host presses it).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>The platforms a player runs on (Unity's values).</summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>AddComponent adds the required component first when it is missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Texture : Object
	{
	}

	public sealed class Shader : Object
	{
		/// <summary>The shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	/// <summary>A material: a shader with a colour, a texture and named colours.</summary>
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; }

		public Color color
		{
			get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
			set { SetColor("_Color", value); }
		}
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	/// <summary>Draws nothing; keeps its material (one of its own once read, as in Unity).</summary>
	public class Renderer : Component
	{
		Material mMaterial;

		public Material material
		{
			get { return mMaterial ?? (mMaterial = new Material(Shader.Find("Diffuse"))); }
			set { mMaterial = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>A line through points; nothing is drawn, so its settings go nowhere.</summary>
	public class LineRenderer : Renderer
	{
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Light : Behaviour
	{
		public int cullingMask = -1;
	}

	public class ParticleSystem : Component
	{
		public void Clear() { }
	}

	/// <summary>Sound data; only its size is known (at 44.1 kHz).</summary>
	public sealed class AudioClip : Object
	{
		public int samples;

		public float length { get { return samples / 44100f; } }
	}

	/// <summary>Plays nothing aloud, but keeps whether it is playing (a clip that does not loop ends after its length).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying
		{
			get { return playing && (clip == null || loop || Time.time - startedAt < clip.length); }
		}
		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	/// <summary>A legacy animation component without clips: nothing to play.</summary>
	public class Animation : Behaviour
	{
		/// <summary>There are no clips under the stand-in, so none starts.</summary>
		public bool Play(string animation) { return false; }
		public bool isPlaying { get { return false; } }
	}

	/// <summary>
	/// An animator without its controller asset: the integer parameter last changed enters the state
	/// tagged with its value, and each state's motion plays once, in a second at speed 1.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		int state;
		float entered;

		public int layerCount { get { return 1; } }
		public void SetFloat(string name, float value) { }
		public void SetInteger(string name, int value)
		{
			if (value == state) return;
			state = value;
			entered = Time.time;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state.ToString(), (Time.time - entered) * speed); }
	}

	public struct AnimatorStateInfo
	{
		readonly string tag;

		public AnimatorStateInfo(string tag, float normalizedTime) { this.tag = tag; this.normalizedTime = normalizedTime; }
		public float normalizedTime { get; }
		public bool loop { get { return false; } }
		public bool IsTag(string tag) { return this.tag == tag; }
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through keys (in time order), evaluated linearly between them (0 without keys).</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			Keyframe[] k = keys;
			if (k.Length == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			for (int i = 1; i < k.Length; i++)
				if (time <= k[i].time)
				{
					float span = k[i].time - k[i - 1].time;
					return span <= 0 ? k[i].value : Mathf.Lerp(k[i - 1].value, k[i].value, (time - k[i - 1].time) / span);
				}
			return k[k.Length - 1].value;
		}
	}

	/// <summary>A collider nothing collides with; it keeps its settings.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>The world box it covers.</summary>
		public Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public class Rigidbody : Component
	{
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		/// <summary>Nothing is ever hit.</summary>
		public Transform transform { get { return null; } }
	}

	/// <summary>There is no physics scene: a raycast hits nothing.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static Vector3 gravity { get; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return false;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	/// <summary>A finger on the screen.</summary>
	public struct Touch
	{
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
	}

	/// <summary>The keys the game reads (Unity's values).</summary>
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	/// <summary>No pointing device: there are no touches and no button is held. A key the host
	/// presses (StandIn.pressKey) is down for the next frame.</summary>
	public static class Input
	{
		internal static KeyCode keyDown;

		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds: there are no touches."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
	}

	/// <summary>A fixed screen of 960 x 640 pixels.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	/// <summary>A camera with a simple perspective projection (60 degrees high) onto the fixed screen;
	/// under the stand-in no camera is orthographic.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public float aspect { get { return pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; } }

		// Half the view's height at distance z (the half width is that times the aspect).
		static float halfHeight(float z) { return z * Mathf.Tan(30f * Mathf.Deg2Rad); }

		/// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = halfHeight(p.z);
			if (h == 0) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (h * aspect) * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = halfHeight(position.z);
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}
		/// <summary>The ray from the near clip plane (0.3) through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x - rect.x * Screen.width) / pixelWidth, y = (position.y - rect.y * Screen.height) / pixelHeight;
			Vector3 near = ViewportToWorldPoint(new Vector3(x, y, 0.3f));
			Vector3 far = ViewportToWorldPoint(new Vector3(x, y, farClipPlane));
			return new Ray(near, far - near);
		}
	}

	/// <summary>A Java object on Android; there is no Java here, so calls are printed, do nothing and answer default.</summary>
	public class AndroidJavaObject
	{
		protected string className;
		public void CallStatic(string methodName, params object[] args) { Console.WriteLine("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}

	/// <summary>The social platform; nobody is signed in and signing in fails.</summary>
	public static class Social
	{
		static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		class LocalUser : ILocalUser
		{
			public string id { get { return "0"; } }
			public string userName { get { return ""; } }
			public bool underage { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}
}
