// A plain stand-in for the Unity engine, not Unity itself: the built-in components, assets, UI,
// events and audio mixer that the game's scripts call. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Parameters, a current state, and a cross-fade that lasts that much frame time.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		string state = string.Empty, next;
		float left;

		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
		}

		public bool GetBool (string name)
		{
			return parameters.TryGetValue (name, out bool value) && value;
		}

		public void SetTrigger (string name)
		{
			parameters [name] = true;
		}

		public void Play (string stateName)
		{
			state = stateName;
			next = null;
		}

		/// <summary>
		/// Here the duration is seconds of frame time; Unity's CrossFade reads it as a fraction of
		/// the state's length.
		/// </summary>
		public void CrossFade (string stateName, float transitionDuration)
		{
			next = stateName;
			left = transitionDuration;
		}

		public bool IsInTransition (int layerIndex)
		{
			return next != null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { name = "Base Layer." + state };
		}

		public AnimatorTransitionInfo GetAnimatorTransitionInfo (int layerIndex)
		{
			return new AnimatorTransitionInfo { name = next == null ? null : state + " -> " + next };
		}

		void Update ()
		{
			if (next != null && (left -= Time.deltaTime) <= 0)
				Play (next);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;

		/// <summary>
		/// Only "Base Layer." plus the state name matches here; Unity also accepts the bare state
		/// name.
		/// </summary>
		public bool IsName (string name)
		{
			return name == this.name;
		}
	}

	public struct AnimatorTransitionInfo
	{
		internal string name;

		public bool IsName (string name)
		{
			return name == this.name;
		}
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		bool paused;

		public float volume {
			get { return level; }
			set { level = Mathf.Clamp (value, 0f, 1f); }
		}

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			paused = false;
		}

		public void Pause ()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause ()
		{
			isPlaying |= paused;
			paused = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class ParticleSystem : Component
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip)
		{
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		Dictionary<string, float> values = new Dictionary<string, float> ();

		/// <summary>
		/// Always stores the value and returns true; Unity returns false for a name that the mixer
		/// does not expose.
		/// </summary>
		public bool SetFloat (string name, float value)
		{
			values [name] = value;
			return true;
		}

		public bool GetFloat (string name, out float value)
		{
			return values.TryGetValue (name, out value);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);
	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener (UnityAction call)
		{
			calls += call;
		}

		public void Invoke ()
		{
			calls?.Invoke ();
		}
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener (UnityAction<T0> call)
		{
			calls += call;
		}

		public void Invoke (T0 arg0)
		{
			calls?.Invoke (arg0);
		}
	}

	public class UnityEvent<T0, T1>
	{
		UnityAction<T0, T1> calls;

		public void AddListener (UnityAction<T0, T1> call)
		{
			calls += call;
		}

		public void Invoke (T0 arg0, T1 arg1)
		{
			calls?.Invoke (arg0, arg1);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag (PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	public class Slider : Behaviour
	{
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float> ();

		public float value {
			get { return current; }
			// Any value is kept here, unlike Unity, which clamps it to the slider's range.
			set {
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Text : Behaviour
	{
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	/// <summary>
	/// Plain fields: unlike Unity, nothing here moves the content or links it to velocity or to the
	/// normalized positions.
	/// </summary>
	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public Vector2 velocity;
		public float horizontalNormalizedPosition, verticalNormalizedPosition;
		public bool inertia, horizontal = true, vertical = true;
	}
}
