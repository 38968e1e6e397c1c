// Stand-in for Unity's UnityEngine (the engine is not here and is not rebuilt): animation, sound
// and the plain assets the scripts hold. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length;
	}

	/// <summary>Plays a clip by name for its length in scaled time.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float end;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationState this[string name] { get { return new AnimationState { length = clips[name].length }; } }
		public bool IsPlaying(string name) { return playing == name && Time.time < end; }

		public void Play(string animation)
		{
			playing = animation;
			end = Time.time + clips[animation].length;
		}
	}

	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		/// <summary>The stand-in's only output: the clip last played once.</summary>
		public AudioClip lastOneShot;
		bool playing;

		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = true; }
		public void PlayDelayed(float delay) { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
