/*
 * Persists a sound on/off switch in PlayerPrefs and applies it through the global AudioListener
 * volume. It registers with SystemManager so that pausing mutes audio and resuming restores the
 * saved setting.
 */
using UnityEngine;
using PelbeLor.Library.Unity;

public enum SoundFxType
{
	kInvalid
,	kFx1
,	kFx2
,	kFx3
,	kFx4
,	kFx5
}
namespace PelbeLor
{
	public class OptionManager
	: TMonoSingleton<OptionManager>
	{	
		const string m_kSoundEnableKey = "SoundEnable";
		bool m_soundEnable = true;
		public bool SoundEnable
		{
			get	{	return m_soundEnable;}
			set
			{
				m_soundEnable = value;
				AudioListener.volume = (m_soundEnable)?1:0;
				PlayerPrefs.SetInt( m_kSoundEnableKey, (m_soundEnable!=false)?1:0);
			}
		}

			public override void Initialize()
		{
			// A missing key defaults to 1, so sound starts enabled; assigning through the property
			// then applies the volume.
			m_soundEnable = (1 == PlayerPrefs.GetInt(m_kSoundEnableKey, 1)) ? true : false;
			SoundEnable = m_soundEnable;
			SystemManager.Instance.SetOnUpdatePauseCallback( OnPause );
			SystemManager.Instance.SetOnUpdateResumeCallback( OnResume );
		}
		public void ToggleSound()
		{
			SoundEnable = !SoundEnable;
		}
		public void OnPause()
		{
			AudioListener.volume = 0.0f;
		}
		public void OnResume()
		{
			SoundEnable = m_soundEnable;
		}
	}
}
