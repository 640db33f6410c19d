// Stand-in for UnityEngine's built-in components other than Transform (Unity cannot be had here):
// Animator (keeps its state, plays no clips and fires no events), ParticleSystem, AudioSource,
// Canvas, CanvasGroup and Camera, all plain holders of their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private HashSet<string> m_Triggers = new HashSet<string>();
		private Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		private Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public float speed { get; set; } = 1f;

		/// <summary>
		/// Stand-in read-back: the last state Play'd or the last trigger set.
		/// </summary>
		public string CurrentState { get; private set; } = "";

		/// <summary>
		/// Stand-in read-back: whether the trigger is set and not reset.
		/// </summary>
		public bool IsTriggerSet(string name)
		{
			return m_Triggers.Contains(name);
		}

		public void Play(string stateName)
		{
			CurrentState = stateName;
		}

		public void Play(string stateName, int layer)
		{
			CurrentState = stateName;
		}

		/// <summary>
		/// Layer and normalizedTime are ignored here and only the name is kept; Unity starts the
		/// state on that layer at that normalized time.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			CurrentState = stateName;
		}

		public void SetTrigger(string name)
		{
			m_Triggers.Add(name);
			CurrentState = name;
		}

		public void ResetTrigger(string name)
		{
			m_Triggers.Remove(name);
		}

		public void SetBool(string name, bool value)
		{
			m_Bools[name] = value;
		}

		public bool GetBool(string name)
		{
			return m_Bools.TryGetValue(name, out bool v) && v;
		}

		public void SetInteger(string name, int value)
		{
			m_Ints[name] = value;
		}

		public int GetInteger(string name)
		{
			return m_Ints.TryGetValue(name, out int v) ? v : 0;
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return m_Floats.TryGetValue(name, out float v) ? v : 0f;
		}

		internal override void CopyFrom(Component source, Func<object, object> remap)
		{
			Animator s = (Animator)source;
			m_Enabled = s.m_Enabled;
			speed = s.speed;
			CurrentState = s.CurrentState;
			m_Triggers = new HashSet<string>(s.m_Triggers);
			m_Bools = new Dictionary<string, bool>(s.m_Bools);
			m_Ints = new Dictionary<string, int>(s.m_Ints);
			m_Floats = new Dictionary<string, float>(s.m_Floats);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public int particleCount { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Play(bool withChildren)
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Stop(bool withChildren)
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Clear()
		{
			particleCount = 0;
		}

		public void Clear(bool withChildren)
		{
			particleCount = 0;
		}

		/// <summary>
		/// Only raises the count, since nothing is simulated: unlike Unity, where particles die
		/// when their lifetime ends, the count falls here only on Clear.
		/// </summary>
		public void Emit(int count)
		{
			particleCount += count;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; }
		public float time { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = true;
		}

		/// <summary>
		/// Plays nothing in this stub; Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }

		public int sortingOrder { get; set; }

		public static void ForceUpdateCanvases()
		{
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		private static Camera s_Main;

		/// <summary>
		/// A camera on its own object, made on first use; everything is in view of it.
		/// </summary>
		public static Camera main
		{
			get
			{
				if (s_Main == null)
				{
					s_Main = new GameObject("Main Camera").AddComponent<Camera>();
				}
				return s_Main;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			// Always the viewport centre at depth 0 in this stub, whatever the position; Unity
			// projects the point through the camera.
			return new Vector3(0.5f, 0.5f, 0f);
		}
	}
}
