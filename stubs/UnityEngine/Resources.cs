// Stand-in for the engine's Resources: assets are read from the Resources folder copied beside
// the assemblies (src/Resources). TextAsset from path.txt; Texture2D and Sprite from path.png as a
// blank texture of the PNG's own size; null when the file is missing. Unloading does nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		// The same path gives the same asset object, as in Unity.
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			Object asset;
			if (!loaded.TryGetValue(key, out asset))
			{
				asset = Read(typeof(T), path);
				if (asset != null)
				{
					asset.name = Path.GetFileName(path);
					loaded[key] = asset;
				}
			}
			return asset as T;
		}

		static Object Read(Type type, string path)
		{
			if (type == typeof(TextAsset))
			{
				string file = Locate(path + ".txt");
				return file == null ? null : new TextAsset(File.ReadAllText(file));
			}
			if (type == typeof(Sprite))
			{
				Texture2D texture = Load<Texture2D>(path);
				return texture == null ? null : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
			if (type == typeof(Texture2D))
			{
				string file = Locate(path + ".png");
				if (file == null)
				{
					return null;
				}
				// Width and height are the first two big-endian numbers of the IHDR chunk.
				byte[] head = new byte[24];
				using (FileStream stream = File.OpenRead(file))
				{
					if (stream.Read(head, 0, 24) < 24)
					{
						return null;
					}
				}
				int width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
				int height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
				return new Texture2D(width, height);
			}
			return null;
		}

		// The file under the Resources folder, matching names without regard to case as Unity does.
		static string Locate(string path)
		{
			string current = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string part in path.Split('/'))
			{
				if (!Directory.Exists(current))
				{
					return null;
				}
				string exact = Path.Combine(current, part);
				if (File.Exists(exact) || Directory.Exists(exact))
				{
					current = exact;
					continue;
				}
				string match = null;
				foreach (string entry in Directory.EnumerateFileSystemEntries(current))
				{
					if (string.Equals(Path.GetFileName(entry), part, StringComparison.OrdinalIgnoreCase))
					{
						match = entry;
						break;
					}
				}
				if (match == null)
				{
					return null;
				}
				current = match;
			}
			return File.Exists(current) ? current : null;
		}

		public static void UnloadUnusedAssets()
		{
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void Clear()
		{
			loaded.Clear();
		}
	}
}
