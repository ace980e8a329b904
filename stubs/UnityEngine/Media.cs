// Stand-in for the Unity engine, which can't be had here: animation and audio, which play clips
// over time; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing, queued;
		float startTime;

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		/// <summary>When the playing clip has ended, the queued one takes over from that moment.</summary>
		void Advance()
		{
			while (playing != null && Time.time >= startTime + clips[playing].length)
			{
				startTime += clips[playing].length;
				playing = queued;
				queued = null;
			}
		}

		/// <summary>Starts the clip; one already playing goes on.</summary>
		public void Play(string animation)
		{
			if (IsPlaying(animation))
				return;
			playing = animation;
			startTime = Time.time;
		}

		public bool IsPlaying(string name)
		{
			Advance();
			return playing == name;
		}

		public void Rewind(string name)
		{
			if (IsPlaying(name))
				startTime = Time.time;
		}

		/// <summary>Starts the clip when the playing one ends, or at once when none plays.</summary>
		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			Advance();
			if (playing == null)
				Play(animation);
			else
				queued = animation;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		bool playing;
		float startTime;

		public bool isPlaying => playing && clip && Time.time < startTime + clip.length;

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() => playing = false;
	}
}
