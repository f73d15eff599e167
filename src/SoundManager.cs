/*
 * Singleton that, at Initialize, maps each SoundFxType to the AudioSource under "Sound
 * Root/Fx/Fx1" through "Fx5". PlayFx then plays the mapped source.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

public class SoundManager : TMonoSingleton<SoundManager> {
	Dictionary<SoundFxType, AudioSource> m_fxMap;

	public override void Initialize()
	{
		// GameObject.Find only sees active objects, so "Sound Root" must be active when this runs.
		var soundRoot = GameObject.Find("Sound Root").transform;

		m_fxMap = new Dictionary<SoundFxType, AudioSource>();
		m_fxMap.Add(SoundFxType.kFx1, soundRoot.FindChild("Fx/Fx1").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx2, soundRoot.FindChild("Fx/Fx2").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx3, soundRoot.FindChild("Fx/Fx3").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx4, soundRoot.FindChild("Fx/Fx4").GetComponent<AudioSource>());
		m_fxMap.Add(SoundFxType.kFx5, soundRoot.FindChild("Fx/Fx5").GetComponent<AudioSource>());
	}

	public void PlayFx(SoundFxType fxType)
	{
		// A type with no entry in the map is ignored silently.
		if(!m_fxMap.ContainsKey(fxType))
		{
			return;
		}

		m_fxMap[fxType].Play();
	}
}
