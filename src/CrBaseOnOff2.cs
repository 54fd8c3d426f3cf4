/*
 * Blinks the Image and Text on its own object in limitTime cycles, then stops itself once more
 * than limitCounter cycles have finished, leaving both visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrBaseOnOff2 : MonoBehaviour
{
	public float limitTime;
	float timer = 0;
	public bool action = false;
	public int limitCounter;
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
			// With limitCounter 2, the third finished cycle makes counter 3, so blinking stops and
			// counter goes back to 0.
			if (counter > limitCounter) {
				SetAction (false);
			}
		}
	}
	
	public void SetAction (bool a)
	{
		action = a;
		// The timer is not cleared here, so stopping from outside mid-cycle makes a restart resume
		// part way through that cycle.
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
}
