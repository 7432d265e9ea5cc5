// Stand-in for the Unity engine's rendering, audio and asset types (UnityEngine.Camera, Renderer, Material,
// Texture, Mesh, MeshFilter, TextMesh, ParticleSystem, AudioSource, AudioClip, TextAsset, Resources).
// Nothing is drawn or heard: they keep the state the scripts set and read. Resources loads the files of the
// Resources folder beside the build, prefabs included (see Prefab.cs). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float pixelWidth { get { return rect.width * Screen.width; } }
		public float pixelHeight { get { return rect.height * Screen.height; } }

		// the enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				return Player.SceneObjects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		// an instance of its own on first use, as Unity
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		internal override Component CloneComponent() { Renderer r = (Renderer)base.CloneComponent(); r.ownMaterial = false; return r; }
	}
	public class MeshRenderer : Renderer { }

	// a quad: four vertices, uv corners (0,1) (1,1) (0,0) (1,0)
	public class Mesh : Object
	{
		Vector2[] uvs = { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) };
		Color[] vertexColors = new Color[4];
		public int vertexCount { get { return 4; } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])vertexColors.Clone(); } set { vertexColors = (Color[])value.Clone(); } }
		internal Mesh Copy() { return new Mesh { uvs = uv, vertexColors = colors, name = name }; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool ownMesh;
		public Mesh mesh
		{
			get
			{
				if (!ownMesh) { sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Copy(); ownMesh = true; }
				return sharedMesh;
			}
		}
		internal override Component CloneComponent() { MeshFilter m = (MeshFilter)base.CloneComponent(); m.ownMesh = false; return m; }
	}

	public enum TextAnchor { MiddleCenter }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
	}

	// nothing is drawn: its particles are not kept
	public class ParticleSystem : Component
	{
		public void Emit(int count) { }
		public void Play() { }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		// runs with the clip while playing, back to 0 at its end
		public float time { get; set; }

		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }

		internal static void Advance(float seconds)
		{
			foreach (AudioSource a in Player.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<AudioSource>()).ToList())
			{
				if (!a.isPlaying || !a.enabled) continue;
				a.time += seconds * a.pitch;
				if (a.time >= a.clip.length)
				{
					a.time = a.loop ? a.time % Math.Max(a.clip.length, 1e-3f) : 0;
					a.isPlaying = a.loop;
				}
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		// the Resources folder copied beside the build
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly (string ext, Type type)[] kinds = {
			(".prefab", typeof(GameObject)), (".xml", typeof(TextAsset)), (".json", typeof(TextAsset)), (".txt", typeof(TextAsset)),
			(".wav", typeof(AudioClip)), (".mat", typeof(Material)), (".png", typeof(Texture)) };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// only an asset of the type asked for; null when there is none, as Unity
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (var kind in kinds)
			{
				if (!systemTypeInstance.IsAssignableFrom(kind.type)) continue;
				string file = Path.Combine(folder, path + kind.ext);
				if (!File.Exists(file)) continue;
				Object asset;
				if (!loaded.TryGetValue(file, out asset))
				{
					asset = Read(file, kind.type);
					asset.name = Path.GetFileName(path);
					loaded[file] = asset;
				}
				return asset;
			}
			return null;
		}

		static Object Read(string file, Type type)
		{
			if (type == typeof(GameObject)) return Prefab.Read(file);
			if (type == typeof(TextAsset)) return new TextAsset { text = File.ReadAllText(file) };
			if (type == typeof(AudioClip)) return new AudioClip { length = WaveLength(File.ReadAllBytes(file)) };
			if (type == typeof(Material)) return Prefab.ReadMaterial(file);
			return new Texture();
		}

		// seconds of a PCM wave file, from its header
		static float WaveLength(byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
				if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
					return BitConverter.ToInt32(wav, i + 4) / (float)byteRate;
			return 0;
		}

		public static void UnloadUnusedAssets() { }
	}
}
