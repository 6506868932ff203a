using UnityEngine;

/// <summary>
/// Plays the game's music and sounds. Made on first use and kept across scenes. Music (m_*) loops
/// on one source, each track replacing the last, and plays only while music is on; sounds (s_*)
/// play only while sound is on. Clips come from Resources/audio/&lt;AudioType name&gt;.
/// </summary>
public class AudioController : MonoBehaviour
{
	private static AudioController audioController;
	private AudioSource music;

	public static AudioController instance
	{
		get
		{
			if(audioController == null)
			{
				GameObject gob = new GameObject("AudioController");
				DontDestroyOnLoad(gob);
				audioController = gob.AddComponent<AudioController>();
			}
			return audioController;
		}
	}

	public void play(AudioType type)
	{
		if(!type.ToString().StartsWith("m_"))
		{
			if(MyGameData.SoundOn)
			{
				CarAudioController.getSource(gameObject, type).Play();
			}
			return;
		}
		if(!MyGameData.MusicOn)
		{
			return;
		}
		if(music == null)
		{
			music = gameObject.AddComponent<AudioSource>();
			music.loop = true;
		}
		music.Stop();
		music.clip = (AudioClip)Resources.Load("audio/" + type, typeof(AudioClip));
		music.Play();
	}

	public void stopAll()
	{
		foreach(AudioSource source in gameObject.GetComponents<AudioSource>())
		{
			source.Stop();
		}
	}
}
