/*
 * Loads an AudioClip by name from Resources/Audio; gives null when nothing is found or the asset
 * is not audio.
 */
using UnityEngine;

public class ResourceRouter
{
	const string AUDIO_FORMAT = "Audio/{0}";
	public static AudioClip LoadAudio(string name)
	{
		string path = string.Format(AUDIO_FORMAT, name);
		return Resources.Load(path) as AudioClip;
	}
}
