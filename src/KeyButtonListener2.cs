/*
 * Exposes a held-down flag for a UI element and plays the shared button click sound each time it
 * is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class KeyButtonListener2 : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	public AudioSource audioSource;
	[System.NonSerialized]public bool pressed=false;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		pressed = true;
		PressSoundButtonClick ();
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		pressed = false;
	}

	void PressSoundButtonClick ()
	{
		// With no AudioSource assigned, presses still set pressed but make no sound and skip the
		// scene lookup.
		if (audioSource == null) {
			return;
		}

		var go = GameObject.Find ("SoundClipPack");
		var clip = go.GetComponent<SoundClipPack> ().buttonClick;

		audioSource.PlayOneShot (clip);
	}
}
