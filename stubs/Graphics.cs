// Stand-in for the Unity engine's rendering types. Nothing is drawn: Renderer, Material,
// Texture2D, TextMesh, Font, GUIText, Camera, Light and RenderSettings only hold their values.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank texture.</summary>
	public class Texture2D : Object
	{
		public int width;
		public Texture2D(int width, int height) { this.width = width; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		Dictionary<string, Vector4> mVectors = new Dictionary<string, Vector4>();

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mVectors = new Dictionary<string, Vector4>(source.mVectors);
		}

		public void SetVector(string propertyName, Vector4 vector) { mVectors[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return mVectors.TryGetValue(propertyName, out Vector4 v) ? v : new Vector4(); }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material mInstance;

		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (mInstance == null || mInstance != sharedMaterial) sharedMaterial = mInstance = new Material(sharedMaterial);
				return mInstance;
			}
		}

		internal override void cloned() { mInstance = null; }
	}

	public class Font : Object
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class Light : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>The enabled camera tagged MainCamera in the loaded scene.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject g in Engine.objects())
				{
					Camera c = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
	}
}
