/*
 * Plays clips, looked up by name, on one looping music source and one sound-effect source, with
 * optional timed fades run as coroutines on unscaled time. A name that is empty or matches nothing
 * in Clips gives a null clip. Every play or stop call bumps the matching counter. Each fade
 * coroutine captures that counter when it starts and checks it after every yielded frame, so the
 * newest request wins. Initialize must run before any play, stop or fade, because target volumes
 * are read from the stored UserSettings.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// Name-to-clip pair; lookups take the first entry whose name equals the request exactly.
/// </summary>
[System.Serializable]
public class SoundListItem
{
	public string name;
	public AudioClip clip;
}

public class AudioController : MonoBehaviour
{
	//Main Audio Settings
	public AudioSource[] StaticEffectsSources;
	/// <summary>
	/// One source is shared by one-shot and looping sounds, so each PlaySound replaces whatever
	/// sound is current.
	/// </summary>
	public AudioSource SoundEffectSource;
	public AudioSource MusicPlayerSource;
	public SoundListItem[] Clips;
	private UserSettings _userSettings;
	// Each play or stop counts one up, so a fade started before it sees it was replaced and ends.
	private int _musicFade;
	private int _soundFade;

	public AudioController() { }

	public void SetMusicVolume(float volume)
	{
		MusicPlayerSource.volume = volume;
	}

	public void SetSfxVolume(float volume)
	{
		foreach (var source in StaticEffectsSources) {
			source.volume = volume;
		}
		SoundEffectSource.volume = volume;
	}

	public void PlayMusic (string songName = null, float duration = 0) {
		AudioClip clip = null;
		// With a fade, a null clip keeps the source's loaded clip, so PlayMusic() resumes it;
		// without a fade the source's clip becomes null.
		if (! string.IsNullOrEmpty (songName)) {
			foreach (var item in Clips) {
				if (item.name == songName) {
					clip = item.clip;
					break;
				}
			}
		}
		MusicPlayerSource.loop = true;
		// Bumped before any fade starts, so older fades stop on their next frame and cannot fight
		// the new one.
		_musicFade++;
		if (duration > 0) {
			// A playing song first fades out over a fixed 3 seconds, and only then fades in over
			// the given duration.
			if (MusicPlayerSource.isPlaying) {
				StartCoroutine (SwitchMusic (duration, clip));
			} else {
				StartCoroutine( FadeInMusic(duration, clip));
			}
		} else {
			MusicPlayerSource.clip = clip;
			SetMusicVolume (_userSettings.MusicVolume);
			MusicPlayerSource.Play ();
		}
	}

	private IEnumerator SwitchMusic(float duration, AudioClip clip) {
		int fade = _musicFade;
		yield return StartCoroutine (FadeOutMusic (3.0f));
		// A play or stop that arrives during the fade-out cancels the fade-in.
		if (fade != _musicFade) yield break;
		yield return StartCoroutine (FadeInMusic (duration, clip));
	}

	public void StopMusic(float duration) {
		_musicFade++;
		if (duration > 0) {
			StartCoroutine(FadeOutMusic(duration));
		} else {
			// With no duration the music is silenced and paused at once.
			SetMusicVolume(0f);
			MusicPlayerSource.Pause();
		}
	}

	public void PlaySound (string soundName, bool loop = false, float duration = 0) {
		AudioClip clip = null;
		if (!string.IsNullOrEmpty (soundName)) {
			foreach (var item in Clips) {
				if (item.name == soundName) {
					clip = item.clip;
					break;
				}
			}
		}

		SoundEffectSource.loop = loop;
		_soundFade++;

		if (duration > 0) {
			StartCoroutine (FadeInLoopingSound (duration, clip));
		} else {
			SoundEffectSource.volume = _userSettings.SFXVolume;
			SoundEffectSource.clip = clip;
			SoundEffectSource.Play ();
		}
	}

	public void StopLoopingSound(float duration = 0) {
		_soundFade++;
		if (duration > 0) {
			StartCoroutine (FadeOutLoopingSound(duration));
		} else {
			SoundEffectSource.loop = false;
			SoundEffectSource.volume = 0;
			SoundEffectSource.Pause ();
		}
	}

	private IEnumerator FadeInLoopingSound (float duration, AudioClip clip) {
		float elapsedTime = 0;
		int fade = _soundFade;
		SoundEffectSource.volume = 0f;
		if (clip != null) {
			SoundEffectSource.clip = clip;
		}

		SoundEffectSource.Play ();  

		while (elapsedTime < duration) {
			elapsedTime += Time.unscaledDeltaTime;
			// Example: duration 2 and SFXVolume 0.8; after 0.5 s the volume is 0.2. Mathf.Lerp
			// clamps t, so an overshooting frame stays at the target.
			SoundEffectSource.volume = Mathf.Lerp (0.0f, _userSettings.SFXVolume, (elapsedTime / duration));

			yield return null;
			// The check comes after the yield, so a stop made during that frame ends the fade
			// before it writes the volume again.
			if (fade != _soundFade) yield break;
		}

		SoundEffectSource.volume = _userSettings.SFXVolume;
	}

	private IEnumerator FadeOutLoopingSound (float duration) {
		float elapsedTime = 0;
		int fade = _soundFade;

		while (elapsedTime < duration) {
			elapsedTime += Time.unscaledDeltaTime;
			// Ramps down from the settings volume, not the current one; with SFXVolume 0.8 and
			// half the time gone, the volume is 0.4.
			SoundEffectSource.volume = _userSettings.SFXVolume - Mathf.Lerp (0.0f, _userSettings.SFXVolume, (elapsedTime / duration));
			yield return null;
			if (fade != _soundFade) yield break;
		}

		SoundEffectSource.Pause ();
		SoundEffectSource.loop = false;
	}

	private IEnumerator FadeOutMusic(float duration)
	{
		float elapsedTime = 0;
		int fade = _musicFade;

		while (elapsedTime < duration)
		{
			elapsedTime += Time.unscaledDeltaTime;
			SetMusicVolume(_userSettings.MusicVolume - Mathf.Lerp(0.0f, _userSettings.MusicVolume, (elapsedTime / duration)));
			yield return null;
			if (fade != _musicFade) yield break;
		}

		SetMusicVolume(0f);
		MusicPlayerSource.Pause();
	}

	private IEnumerator FadeInMusic(float duration, AudioClip clip = null)
	{
		float elapsedTime = 0;
		int fade = _musicFade;
		// The volume is zeroed before Play so the new clip never sounds at full volume for a
		// frame.
		SetMusicVolume (0f);
		if (clip != null) {
			MusicPlayerSource.clip = clip;
		}
		MusicPlayerSource.Play ();  

		while (elapsedTime < duration)
		{
			elapsedTime += Time.unscaledDeltaTime;
			SetMusicVolume(Mathf.Lerp(0.0f, _userSettings.MusicVolume, (elapsedTime / duration)));

			yield return null;
			if (fade != _musicFade) yield break;
		}

		SetMusicVolume(_userSettings.MusicVolume);
	}

	public void Initialize(UserSettings userSettings) {
		_userSettings = userSettings;
	}
}
