/*
 * Plays and stops sounds by name, using the AudioSource components found under this object when
 * Start runs. Each source is keyed by its GameObject name. An unknown name is logged, not thrown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Warlord.Stage
{
	public class SoundManager : MonoBehaviour
	{
		private Dictionary<string, AudioSource> audioSourceByName;

		private void Start()
		{
			audioSourceByName = new Dictionary<string, AudioSource>();
			foreach (var audioSource in GetComponentsInChildren<AudioSource>())
			{
				// Dictionary.Add throws on a duplicate key, so every child AudioSource needs a
				// distinct GameObject name.
				audioSourceByName.Add(audioSource.gameObject.name, audioSource);
			}
		}

		public void PlaySound(string name, Transform target = null)
		{
			if (audioSourceByName.ContainsKey(name))
			{
				// The target's world position is written into the source's local position. With no
				// target, it becomes zero.
				var localPosition = target != null ? target.position : Vector3.zero;
				audioSourceByName[name].transform.localPosition = localPosition;
				audioSourceByName[name].Play();
			}
			else
			{
				Debug.LogError("audio " + name + " not found");
			}
		}

		public void StopSound(string name)
		{
			if (audioSourceByName.ContainsKey(name))
			{
				audioSourceByName[name].Stop();
			}
			else
			{
				Debug.LogError("audio " + name + " not found");
			}
		}
	}
}
