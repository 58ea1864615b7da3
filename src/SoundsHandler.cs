/*
 * Keeps one audio manager alive across scene loads, published through the static Instance field,
 * and sets the global listener volume from the stored sound status. Background music is switched
 * by enum value and faded in over three seconds: an iTween value tween calls updateVolumeItween
 * each frame with the new volume. Effects play as one-shots on a second source, so they can
 * overlap each other and the music.
 */
using UnityEngine;

public class SoundsHandler : MonoBehaviour
{
	public static SoundsHandler Instance ;
	[SerializeField] private AudioSource _BGSoundsource, _EffectsSoundssource ;

	public AudioClip[] _BGSounds ;
	public AudioClip _ButtonSound, _LFSound, _LCSound ;

	private float BGVolume = 0.5f ;
	/// <summary>
	/// Starts at NOSound, so a first request for NOSound returns early and stops nothing.
	/// </summary>
	private eBGSoundSource mState = eBGSoundSource.NOSound ;
	void Awake()
	{
		Instance = this ;
		DontDestroyOnLoad (this) ;

		// The status doubles as the volume: 1 plays at full volume and 0 mutes every source.
		AudioListener.volume = StaticVariables.iSoundStatus ;
	}

	public void ChangeSoundState()
	{
		if(StaticVariables.iSoundStatus==1)
		{
			StaticVariables.iSoundStatus = 0 ;
		}
		else
		{
			StaticVariables.iSoundStatus = 1 ;
		}

		AudioListener.volume = StaticVariables.iSoundStatus ;
	}

	#region Background Music
	public void OnChangeBGSound(eBGSoundSource mSource)
	{
		if( mState == mSource)
			return ;

		mState = mSource ;

		if(mSource == eBGSoundSource.NOSound)
		{
			_BGSoundsource.Stop();
		}
		else
		{
			// The enum value indexes _BGSounds directly, so the array order must match the enum
			// order.
			_BGSoundsource.clip = _BGSounds[(int)mSource] ;
			_BGSoundsource.Play();
			// Zero first so the new clip rises from silence; GamePlay rises to 0.25, every other
			// clip to 0.5.
			_BGSoundsource.volume = 0f ;
			BGVolume = 0.5f ;
			
			if(mSource == eBGSoundSource.GamePlay)
			{
				BGVolume = 0.25f ;
			}
			FadeVolumeOfBG(false) ;
		}

	}
	public void FadeVolumeOfBG(bool FadeOut)
	{
		float mVolume = 0.0f ;
		
		if(FadeOut)
		{
			mVolume = 0f ;
		}
		else
		{
			mVolume = BGVolume;
		}
		
		// Linear from the current volume, so a fade from 0 to 0.25 gives 0.125 after 1.5 seconds;
		// the callback is named by string, so renaming updateVolumeItween stops the fade.
		iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", mVolume, "time", 3f, "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween","onupdatetarget" , gameObject));
	}
	public void updateVolumeItween(float vl)
	{
		_BGSoundsource.volume = vl;
	}
	#endregion

	#region Effects
	public void OnPlayEffect(eEffectSoundSource mEffects)
	{
		switch(mEffects) 
		{
		case eEffectSoundSource.Button:
			PlayButtonSound();
			break;
		case eEffectSoundSource.LevelFail:
			PlayLevelFail();
			break;
		case eEffectSoundSource.LevelComplete:
			PlayLevelComplete();
			break;
		}
	}
	private void PlayButtonSound()
	{
		_EffectsSoundssource.PlayOneShot(_ButtonSound);
	}

	private void PlayLevelComplete()
	{
		_EffectsSoundssource.PlayOneShot(_LCSound);
	}

	private void PlayLevelFail()
	{
		_EffectsSoundssource.PlayOneShot(_LFSound);
	}
	#endregion
	
}
