/*
 * Keeps one SoundManager alive across scene loads: the first instance registers itself and
 * survives, and any later copy destroys its own object.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance
	{
		get
		{
			return SoundManager.instance;
		}
	}

	private void Awake()
	{
		if (SoundManager.instance != null && SoundManager.instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			SoundManager.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	public static SoundManager instance = null;
}
