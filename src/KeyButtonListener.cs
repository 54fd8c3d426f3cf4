/*
 * Tracks whether a UI element is held down and plays a shared click sound when it is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class KeyButtonListener : MonoBehaviour, IPointerUpHandler, IPointerDownHandler 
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
		if (audioSource == null) {
			return;
		}

		// The clip comes from the SoundClipPack component on an object named SoundClipPack, which
		// is looked up on every press.
		var go = GameObject.Find ("SoundClipPack");
		var clip = go.GetComponent<SoundClipPack> ().buttonClick;

		audioSource.PlayOneShot (clip);
	}
}
