/*
 * When enabled, starts a randomly chosen clip from MusicSources through bgmplaydata, with volume
 * clamped to 0–1; when disabled, stops that same clip.
 */
using UnityEngine;

public class playbackgroundmusic : MonoBehaviour {
	public AudioClip[] MusicSources;
	private AudioClip MusicSource;
	public bool loop=true;
	public float volume=1.0f;
	void OnEnable()
	{
		if(MusicSources.Length>0) {
			int ran=Random.Range(0,MusicSources.Length);
			MusicSource=MusicSources[ran];
			if(MusicSource!=null)
			{
				bgmplaydata.PlayBGM(MusicSources[ran],loop,Mathf.Clamp(volume,0f,1f));
			}
		}
	}
	void OnDisable()
	{
		if(MusicSource!=null)
		{
			bgmplaydata.StopBGM(MusicSource);
		}
	}
}
