// Stand-in for the engine's sound (not the engine itself): only what the game's scripts call.
// Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
	}
}
