/*
 * Acts as a reel button: each press sets pressed, plays the shared click sound, then calls
 * PressReel on the linked STReelCtrl.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyButtonListener4 : MonoBehaviour, IPointerUpHandler, IPointerDownHandler 
{
	public AudioSource audioSource;
	public STReelCtrl slotCtrl;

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
		// Runs after the sound, so a missing AudioSource does not stop the reel press, but
		// slotCtrl must be assigned.
		slotCtrl.PressReel ();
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

		var go = GameObject.Find ("SoundClipPack");
		var clip = go.GetComponent<SoundClipPack> ().buttonClick;

		audioSource.PlayOneShot (clip);
	}
}
