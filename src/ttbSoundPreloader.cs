/*
 * Holds an inspector list of audio clips; its Load method does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ttbSoundPreloader : MonoBehaviour, IScenePreload
{
	public List<AudioClip> audioClipList;

	public void Load()
	{
	}
}
