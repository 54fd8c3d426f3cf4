/*
 * Shows one bet-level sprite on a UI image, or hides the image when betMulti is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetSlotCtrl : MonoBehaviour
{

	public Sprite[] betSlotImg;
	public Image betSlot;
	[System.NonSerialized]public int betMulti = 0;

	// Use this for initialization
	void Start ()
	{
		betSlot.enabled=false;

	}

	void CheckCRC1234 ()
	{
		int a = 0;
		for (int i=0; i<100; i++) {
			a = i;
			if (i == 10) {
				return;
			}
		}
	}

	public void SetBetting ()
	{
		if (betMulti == 0) {
			betSlot.enabled=false;
		} else {
			// betMulti is one-based: 1 selects betSlotImg[0] and 3 selects betSlotImg[2], so it
			// must not exceed the array length.
			betSlot.sprite = betSlotImg [betMulti - 1];
			betSlot.enabled=true;
		}
	}

	public void ReClear ()
	{
		betSlot.enabled=false;
	}
}
