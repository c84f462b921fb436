// Stand-in for the engine's Application and Screen: an Android phone in portrait (1080x1920).
// Quit saves PlayerPrefs and sets Application.isQuitting (stand-in only); OpenURL prints the
// address; CaptureScreenshot writes a blank PNG at the given path.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool genuine
		{
			get { return true; }
		}

		public static int targetFrameRate { get; set; } = -1;

		// Set by Quit (the host then ends); cleared by Engine.Unload.
		public static bool isQuitting { get; internal set; }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Console.Out.WriteLine("[quit]");
			isQuitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("[url] " + url);
		}

		// A blank grey-scale PNG of the screen size times superSize, relative to the current folder.
		public static void CaptureScreenshot(string filename, int superSize = 0)
		{
			int scale = Math.Max(1, superSize);
			int width = Screen.width * scale;
			int height = Screen.height * scale;
			using (FileStream file = File.Create(filename))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				byte[] header = new byte[13];
				Put(header, 0, width);
				Put(header, 4, height);
				header[8] = 8;
				WriteChunk(file, "IHDR", header);
				MemoryStream packed = new MemoryStream();
				using (ZLibStream zlib = new ZLibStream(packed, CompressionLevel.Fastest, true))
				{
					byte[] row = new byte[width + 1];
					for (int y = 0; y < height; y++)
					{
						zlib.Write(row, 0, row.Length);
					}
				}
				WriteChunk(file, "IDAT", packed.ToArray());
				WriteChunk(file, "IEND", new byte[0]);
			}
			Console.Out.WriteLine("[screenshot] " + filename);
		}

		static void Put(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			Put(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				chunk[4 + i] = (byte)type[i];
			}
			Array.Copy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			Put(chunk, data.Length + 8, (int)~crc);
			stream.Write(chunk, 0, chunk.Length);
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1080; }
		}

		public static int height
		{
			get { return 1920; }
		}

		public static float dpi
		{
			get { return 480f; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
