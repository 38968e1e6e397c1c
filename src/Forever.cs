/*
 * Plays looping background music that survives scene loads: the first instance marks itself
 * persistent, and later copies destroy themselves. Update uses the menu clip for build indexes 0
 * and 1 and the gameplay clip from 2 up. isMenu makes each swap call Play once rather than every
 * frame.
 */
using UnityEngine;
[RequireComponent(typeof(AudioSource))]

public class Forever : MonoBehaviour
{
	public static Forever instance;
	public AudioClip mainMenuClip;
	public AudioClip gamePlayClip;
	public AudioSource audioSource;

	private bool isMenu;

	private void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;

			DontDestroyOnLoad(transform.gameObject);
		}
	}
	private void Start ()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
	    audioSource.loop = true;
	}

	private void Update ()
	{
		if(Application.loadedLevel < 2 && isMenu == false)
		{
			audioSource.clip = mainMenuClip;
			audioSource.rolloffMode = AudioRolloffMode.Linear;
			audio.Play();
			isMenu = true;
		}
		else if(Application.loadedLevel > 1 && isMenu == true)
		{
			audioSource.clip = gamePlayClip;
			audioSource.rolloffMode = AudioRolloffMode.Logarithmic;
			audio.Play();
			isMenu = false;
		}
	}
}
