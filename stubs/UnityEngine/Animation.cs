// Stand-in for UnityEngine's Animation (Unity 4 API as the game's scripts call it): nothing moves; a blank clip plays for one second.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		bool playing;
		float startTime;

		public bool isPlaying
		{
			get { return playing && Time.time < startTime + 1; }
		}

		public void Play(string animation)
		{
			playing = true;
			startTime = Time.time;
		}
	}
}
