/*
 * Plays a clip by name from a sounds folder under Resources on this object's AudioSource, adding
 * the AudioSource on first use. play loads into the clip field that PlayAudioClip reads; when
 * loading finds nothing, an error is logged and nothing plays. Each call replaces whatever that
 * source was playing.
 */
using UnityEngine;

public class soundResources : MonoBehaviour {
    private AudioClip clip;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void play(string str)
    {
        clip = (AudioClip)Resources.Load("sounds/" + str, typeof(AudioClip));
        PlayAudioClip();
    }

    public void PlayAudioClip()
    {
        if (clip == null)
        {
            Debug.LogError("1");
            return;
        }

        AudioSource audioSource = gameObject.GetComponent<AudioSource>();

        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        audioSource.clip = clip;
        audioSource.Play();
    }
}
