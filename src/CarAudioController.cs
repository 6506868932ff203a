using UnityEngine;

/// <summary>
/// A car's own sounds (on the carAudioController prefab): one source per AudioType, made on first
/// use. Sounds play only while sound is on.
/// </summary>
public class CarAudioController : MonoBehaviour
{
	public void play(AudioType type)
	{
		if(MyGameData.SoundOn)
		{
			getSource(gameObject, type).Play();
		}
	}

	public void stop(AudioType type)
	{
		getSource(gameObject, type).Stop();
	}

	public bool IsAudioPlaying(AudioType type)
	{
		return getSource(gameObject, type).isPlaying;
	}

	/// <summary>
	/// The source on gob whose clip is the type's clip from Resources/audio, added when missing.
	/// </summary>
	public static AudioSource getSource(GameObject gob, AudioType type)
	{
		foreach(AudioSource source in gob.GetComponents<AudioSource>())
		{
			if(source.clip.name == type.ToString())
			{
				return source;
			}
		}
		AudioSource added = gob.AddComponent<AudioSource>();
		added.clip = (AudioClip)Resources.Load("audio/" + type, typeof(AudioClip));
		return added;
	}
}
