/*
 * Plays the clip assigned in the inspector when a UI element is pressed, and does nothing on
 * release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class KeyButtonListener3 : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	public AudioSource audioSource;
	public AudioClip audioClip;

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
		PressSoundButtonClick ();
	}

	public void OnPointerUp (PointerEventData eventData)
	{
	}

	void PressSoundButtonClick ()
	{
		if (audioSource == null) {
			return;
		}

		// The clip is set per button here rather than taken from an object in the scene.
		audioSource.PlayOneShot (audioClip);
	}
}
