/*
 * Declares the game modes and plays sound through two AudioSources: the existing one for
 * background music and an added one for effects, which are chosen by index into Clip.
 */
using UnityEngine;

public enum egGameMode {egGame, egPause, egGameOver};

public class audioControl : MonoBehaviour {
	private AudioSource AudioBg;
	private AudioSource Audio;
	public AudioClip[] Clip;
	
	private bool mute = false;
	public bool Mute{
		get{return mute;}
		set{SetMute(value);}
	}
	void Start () {
		AudioBg = (AudioSource)GetComponent("AudioSource");
		Audio = (AudioSource)gameObject.AddComponent("AudioSource");
	}
	public void PlayAudio(int type){
		// Mute silences effects here; PlayAudioBg does not check it.
		if(Mute) return;
		if (Audio.isPlaying)Audio.Stop();
		Audio.clip = Clip[type];
		Audio.Play();
	}
	public void PlayAudioBg(bool play){
		if (AudioBg.isPlaying) AudioBg.Stop();
		if (play)AudioBg.Play();
	}
	private void SetMute(bool value){
		mute = value;
		if(value){
			PlayAudioBg(false);
			Audio.Stop();
		}
	}
}
