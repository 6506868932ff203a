// Stand-in for UnityEngine's ParticleSystem and ParticleEmitter (Unity 4 API as the game's scripts call them): no particles drawn; a blank effect plays for one second unless looping.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		bool playing;
		float startTime;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time < startTime + 1); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleEmitter : Component
	{
	}
}
