// Stand-in for Unity's components and assets: AudioSource, AudioClip, Camera, Renderer, Animation,
// Collider, SphereCollider and CharacterController. Not Unity: nothing is heard or drawn; a played
// sound or animation keeps playing; CharacterController.Move moves the transform and never collides.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private bool m_playing;

		public bool isPlaying
		{
			get { return m_playing; }
		}

		public void Play()
		{
			m_playing = clip != null;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				m_playing = true;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		private string m_playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s))
					m_states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying
		{
			get { return m_playing != null; }
		}

		public bool Play(string animation)
		{
			m_playing = animation;
			return true;
		}

		public void CrossFade(string animation)
		{
			m_playing = animation;
		}

		public bool IsPlaying(string name)
		{
			return m_playing == name;
		}
	}

	public enum CollisionFlags
	{
		None = 0,
		Sides = 1
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}
}
