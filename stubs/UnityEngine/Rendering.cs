// Stand-in for the engine's rendering side: nothing is drawn. Materials, textures (with readable
// pixels and Unity's range/size errors), sprites, fonts, text meshes, renderers and cameras keep
// the values the game sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static Shader Find(string name)
		{
			// Any name gives a new shader here, each call a separate object, while Unity returns
			// null for a shader it cannot find.
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
			{
				id = ids.Count + 1;
				ids[name] = id;
			}
			return id;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

		/// <summary>
		/// The shader argument is not kept.
		/// </summary>
		public Material(Shader shader)
		{
		}

		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset { get; set; }

		public Texture mainTexture
		{
			get
			{
				Texture t;
				return textures.TryGetValue(Shader.PropertyToID("_MainTex"), out t) ? t : null;
			}
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string name, Texture value)
		{
			SetTexture(Shader.PropertyToID(name), value);
		}

		public void SetTexture(int nameID, Texture value)
		{
			textures[nameID] = value;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		/// <summary>
		/// Format and mipChain are ignored; pixels are always kept as float Colors.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		// Blank (transparent black) until set; rows run bottom to top.
		Color[] Pixels
		{
			get { return pixels ?? (pixels = new Color[width * height]); }
		}

		public Color[] GetPixels()
		{
			return GetPixels(0, 0, width, height);
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			CheckBlock("GetPixels", x, y, blockWidth, blockHeight);
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(Pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, width, height, colors);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			CheckBlock("SetPixels", x, y, blockWidth, blockHeight);
			if (colors == null || colors.Length < blockWidth * blockHeight)
			{
				throw new ArgumentException("Texture2D.SetPixels: array size must be at least width*height (" + (blockWidth * blockHeight) + "), got " + (colors == null ? 0 : colors.Length));
			}
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(colors, row * blockWidth, Pixels, (y + row) * width + x, blockWidth);
			}
		}

		void CheckBlock(string method, int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
			{
				throw new ArgumentException("Texture2D." + method + ": texture rectangle (" + x + ", " + y + ", " + blockWidth + ", " + blockHeight + ") is out of bounds of the " + width + "x" + height + " texture '" + name + "'");
			}
		}

		// Nothing to upload.
		public void Apply()
		{
		}

		// Nothing is rendered, so the texture stays as it is.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// Rect and pivot are dropped; only the texture is kept.
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			return sprite;
		}
	}

	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Hierarchy())
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The screen position is ignored: the ray always starts at the camera and runs along
			// its forward axis, while Unity's passes through the given screen point.
			return new Ray(transform.position, transform.forward);
		}
	}
}
