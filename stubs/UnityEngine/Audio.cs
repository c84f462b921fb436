// Stand-in for the engine's audio: nothing is heard. Play and PlayOneShot print "[sound] " and the
// clip's name (the speaker stand-in); the source keeps its clip, volume, time and playing state.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float time { get; set; }

		// Playing until stopped or paused, and only while the source is active and enabled.
		public bool isPlaying
		{
			get { return playing && isActiveAndEnabled; }
		}

		public void Play()
		{
			if (Playable() && clip != null)
			{
				playing = true;
				Console.Out.WriteLine("[sound] " + clip.name);
			}
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogError("PlayOneShot was called with a null AudioClip.");
			}
			else if (Playable())
			{
				Console.Out.WriteLine("[sound] " + clip.name);
			}
		}

		bool Playable()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}

		internal override void Deactivated()
		{
			playing = false;
		}
	}
}
