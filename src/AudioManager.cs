using UnityEngine;

/// <summary>
/// Singleton that persists across scene loads; a second copy destroys itself on Awake.
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public AudioClip[] backClip;
	void Awake () {
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only swaps the clip; the index must be within backClip, and playback is not started here.
	/// </summary>
	public void musicBg(int index) {
		GetComponent<AudioSource>().clip=backClip[index];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
