using UnityEngine;

/// <summary>
/// Sound manager: plays the clip of the given name through the SoundManager's AudioSource.
/// </summary>
public class smScript : MonoBehaviour {

	public AudioClip[] clips;

	public void Play (string soundname) {
		foreach(AudioClip clip in clips) {
			if(clip.name == soundname) {
				AudioSource source = GetComponent<AudioSource>();
				source.clip = clip;
				source.Play();
			}
		}
	}
}
