// Stand-in for the Unity engine: assets (text, textures, materials, clips) and the built-in components the game uses.
// Nothing is drawn or heard: they hold their values.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum TextureFormat { ARGB32 = 5 }

	/// <summary>A text file loaded by Resources.Load.</summary>
	public class TextAsset : Object
	{
		TextAsset() { text = ""; }
		internal TextAsset(string text) { this.text = text; }
		public string text { get; }
		public byte[] bytes => Encoding.UTF8.GetBytes(text);
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>A texture holding its pixels.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels_ = new Color[0];
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels_ = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (x + i < width && y + j < height) block[j * blockWidth + i] = pixels_[(y + j) * width + x + i];
			return block;
		}

		/// <summary>
		/// An array of the wrong length is ignored silently here, while Unity reports an error.
		/// </summary>
		public void SetPixels(Color[] colors) { if (colors.Length == pixels_.Length) pixels_ = (Color[])colors.Clone(); }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Shader : Object
	{
		Shader() { }
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	/// <summary>A material holding its colour, texture and named properties.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> properties_ = new Dictionary<string, object>();
		Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			shader = source.shader;
			foreach (var p in source.properties_) properties_[p.Key] = p.Value;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Shader shader { get; set; }
		public void SetFloat(string propertyName, float value) => properties_[propertyName] = value;
		public void SetColor(string propertyName, Color color) => properties_[propertyName] = color;
		public void SetTexture(string propertyName, Texture texture) => properties_[propertyName] = texture;
		public void SetTextureOffset(string propertyName, Vector2 offset) => properties_[propertyName] = offset;
	}

	public class AudioClip : Object { AudioClip() { } }

	public class AnimationClip : Object
	{
		/// <summary>Seconds; 0 here unless set, so waits on a clip end at once.</summary>
		public float length;
	}

	/// <summary>Draws an object (here: holds its materials).</summary>
	public class Renderer : Component
	{
		[SerializeField] Material material_;
		[SerializeField] bool enabled_ = true;

		public bool enabled { get => enabled_; set => enabled_ = value; }
		public bool active { get => enabled_; set => enabled_ = value; }
		/// <summary>
		/// Here the material getter returns the stored instance, and sharedMaterial returns that
		/// same instance, while Unity's material getter gives a copy made for this renderer.
		/// materials holds at most one entry here, and setting it keeps only the first.
		/// </summary>
		public Material material { get => material_; set => material_ = value; }
		public Material sharedMaterial => material_;
		public Material[] materials { get => material_ == null ? new Material[0] : new[] { material_ }; set => material_ = value.FirstOrDefault(); }
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		[SerializeField] bool enabled_ = true;
		public bool enabled { get => enabled_; set => enabled_ = value; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	/// <summary>A camera; the screen maps 1:1 to the world (nothing is rendered).</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;
		public Color backgroundColor;
		public RenderTexture targetTexture { get; set; }

		/// <summary>The live camera tagged MainCamera, else the first live camera.</summary>
		public static Camera main
		{
			get
			{
				var all = Player.objects_.Where(g => !g.destroyed_ && g.activeInHierarchy).SelectMany(g => g.components_.OfType<Camera>()).Where(c => c.enabled).ToArray();
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}

		public static Camera current => main;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => pixelWidth / (float)pixelHeight;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(position, transform.forward);
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public void Render() { }
	}

	/// <summary>One clip's state in an Animation.</summary>
	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		public WrapMode wrapMode;
	}

	/// <summary>Plays clips by name; a clip plays for its length (0 unless set).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip clip_;
		readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();
		string playing_;
		float end_;

		public bool playAutomatically = true;
		public AnimationClip clip { get => clip_; set => clip_ = value; }

		public AnimationState this[string name]
		{
			get
			{
				if (!states_.TryGetValue(name ?? "", out AnimationState s))
					states_[name ?? ""] = s = new AnimationState { name = name, length = clip_ != null && clip_.name == name ? clip_.length : 0 };
				return s;
			}
		}

		public bool Play() => clip_ != null && Play(clip_.name);

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			playing_ = animation;
			// Returns true for any name and makes a state for an unknown one, while Unity returns
			// false when no clip has that name.
			end_ = s.wrapMode == WrapMode.Loop && s.length > 0 ? float.MaxValue : Time.time + s.length / (s.speed == 0 ? 1 : s.speed);
			return true;
		}

		public void Blend(string animation) => Play(animation);
		public bool IsPlaying(string name) => playing_ == name && Time.time < end_;
		public void Rewind(string name) { }
		public void Stop() => playing_ = null;
		public int GetClipCount() { if (clip_ != null) _ = this[clip_.name]; return states_.Count; }
		public IEnumerator GetEnumerator() { GetClipCount(); return states_.Values.ToList().GetEnumerator(); }
	}

	/// <summary>Plays sound (here: holds its state).</summary>
	public class AudioSource : Behaviour
	{
		bool playing_;
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying => playing_;
		public void Play() => playing_ = true;
		public void Stop() => playing_ = false;
		public void Pause() => playing_ = false;
		/// <summary>
		/// Does nothing here, while Unity makes a temporary object that plays the clip at that
		/// point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleEmitter : Component
	{
		public float minSize, maxSize, angularVelocity, rndAngularVelocity;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public float duration;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}
}
