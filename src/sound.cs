/*
 * Mutes or unmutes this object's audio source every frame to follow the Sound preference, where 0
 * plays and 1 mutes.
 */
using UnityEngine;

public class sound : MonoBehaviour
{
	private AudioSource audio1;

	private void Start()
	{
		this.audio1 = base.gameObject.GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			this.audio1.mute = false;
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			this.audio1.mute = true;
		}
	}
}
