/*
 * Blinks the Image and Text on its own object while action is true: shown for the first half of
 * each limitTime cycle and hidden for the second, with each finished cycle counted.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrBaseOnOff : MonoBehaviour
{
	public float limitTime;
	float timer = 0;
	public bool action = false;
	int counter = 0;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (action == false) {
			return;
		}
	
		timer += Time.deltaTime;
		// With limitTime 1, both are shown from 0 to 0.5 s and hidden from 0.5 s until the timer
		// passes 1 s.
		if (timer < limitTime / 2f) {
			if (GetComponent<Image> () != null) {
				GetComponent<Image> ().enabled = true;
			}
			if (GetComponent<Text> () != null) {
				GetComponent<Text> ().enabled = true;
			}
		} else {
			if (GetComponent<Image> () != null) {
				GetComponent<Image> ().enabled = false;
			}
			if (GetComponent<Text> () != null) {
				GetComponent<Text> ().enabled = false;
			}

			if (timer > limitTime) {
				timer = 0;
				counter++;
			} 
		}
	}

	public void SetAction(bool a)
	{
		action = a;
		// Stopping leaves both components visible and clears the count, but keeps the timer.
		if (a == false) {
			if (GetComponent<Image> () != null) {
				GetComponent<Image> ().enabled = true;
			}
			if (GetComponent<Text> () != null) {
				GetComponent<Text> ().enabled = true;
			}
			counter = 0;
		}
	}

	public float GetCounter()
	{
		return counter;
	}
}
