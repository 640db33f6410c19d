using UnityEngine;

/// <summary>
/// Plays the sound effects and the one music track. sfxMute and musicMute are saved by
/// ApplicationSettings and switched in SettingsPopUp; the music source follows musicMute every frame.
/// </summary>
public class AudioManager : ELSingleton<AudioManager>
{
	public AudioSource sfxSource;
	public AudioSource musicSource;

	public bool sfxMute;
	public bool musicMute;

	private AudioClip music;
	private bool isMusicPlaying;

	private void Update()
	{
		this.musicSource.mute = this.musicMute;
	}

	public void PlaySfx(AudioClip aClip)
	{
		if (aClip == null || this.sfxMute)
		{
			return;
		}
		this.sfxSource.PlayOneShot(aClip);
	}

	public void PlayMusic(AudioClip aClip, bool aLoop)
	{
		// The same track already playing goes on without restarting.
		if (this.isMusicPlaying && this.music == aClip)
		{
			return;
		}
		this.music = aClip;
		this.musicSource.Stop();
		this.musicSource.clip = aClip;
		this.musicSource.loop = aLoop;
		this.musicSource.mute = this.musicMute;
		this.musicSource.Play();
		this.isMusicPlaying = true;
	}

	public void PauseMusic()
	{
		if (this.isMusicPlaying)
		{
			this.musicSource.Pause();
			this.isMusicPlaying = false;
		}
	}

	public void ResumeMusic()
	{
		// Only a paused track resumes; the ads call this also when nothing was paused.
		if (!this.isMusicPlaying && this.music != null)
		{
			this.musicSource.UnPause();
			this.isMusicPlaying = true;
		}
	}
}
