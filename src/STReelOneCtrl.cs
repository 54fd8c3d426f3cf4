/*
 * Scrolls one vertical reel of Image slots and lands three chosen symbols in view. Start finds the
 * shared sprite pack under "Games/ReelImgPack", builds a strip whose length depends on index and
 * builds a motion curve for that index; higher-index reels spin longer and travel further.
 * lastSlotNum marks the first of the three landing slots, which SetLastNumber writes and
 * GetLastNumber reads. Play stops any running spin, refreshes the strip with InitSlotBar and runs
 * IReelWheel, which moves every slot along the curve each frame and clears action when the curve
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class STReelOneCtrl : MonoBehaviour {

	/// <summary>
	/// Holds one slot's Image and its symbol number; number always matches the sprite taken from
	/// baseImg.
	/// </summary>
	public class SlotData
	{
		public Image slotImg;
		public float startY;
		public int number;
		public int eventAction; 
		public float eventTimer;
		public float eventNum;
	}
	public GameObject reelImgPref;
	
	public float slotx = 0;
	public int index = 0;
	public AudioClip stopReel;
	
	private List<SlotData> slotData = new List<SlotData>();
	
	/// <summary>
	/// Base y of the strip; slot i starts at sloty minus three slot heights plus i slot heights.
	/// </summary>
	private float sloty = 0;
	
	/// <summary>
	/// Height of one slot, the unit for both slot spacing and the curve values.
	/// </summary>
	private float slotySize = 236;
	
	private AnimationCurve startCurve;
	private float aniEndTime = 0;
	private float aniCount = 0;
	
	private bool scaterSlow = false;
	
	private STReelImagePack reelImagePack;
	/// <summary>
	/// Index of the first landing slot, set per index in MakeAnimationCurve; the landing slot and
	/// the two above it hold the result.
	/// </summary>
	private int lastSlotNum = 0;
	private bool action = false;
	private bool endAni;

	/// <summary>
	/// The three symbols that were in view after the last spin; InitSlotBar puts them back in slots
	/// 2 to 4 so the reel starts from them.
	/// </summary>
	private int[] saveLastSlotNum = new int[3];
	
	Coroutine  c;
	
	void Start () {

		GameObject goGames = GameObject.Find ("Games");
		Transform imagePackTr = goGames.transform.FindChild ("ReelImgPack");
		reelImagePack = imagePackTr.GetComponent<STReelImagePack> ();

		for (int i = 0; i < 3; i++) {
			int slotNum = UnityEngine.Random.Range (0, 11);
			saveLastSlotNum [i] = slotNum;
		}
		CreateSlotBar ();
		MakeAnimationCurve ();
	}
	
	/// <summary>
	/// The end value of each curve lines up the landing slots with the view. For index 0 the curve
	/// ends at 14 slot heights and lastSlotNum is 16: slot 16 starts at -708 + 16 × 236 = 3068, and
	/// after the shift of 3304 it sits at -236, with slots 17 and 18 at 0 and 236. The key just
	/// before the end (14.2) goes past the final value (14.0), so the reel overshoots and settles
	/// back.
	/// </summary>
	void MakeAnimationCurve () {
		
		AnimationCurve ac = new AnimationCurve ();
		ac.AddKey (0.0f, 0.0f);
		
		ac.AddKey (0.2f, slotySize * 0.5f);
		ac.AddKey (0.4f, slotySize * 2.0f);
		ac.AddKey (0.6f, slotySize * 4.0f);
		ac.AddKey (0.8f, slotySize * 6.0f);
		ac.AddKey (1.0f, slotySize * 8.0f);
		ac.AddKey (1.2f, slotySize * 10.0f);
		ac.AddKey (1.4f, slotySize * 12.0f);
		
		// index must be 0 to 4; any other value adds no tail keys, leaves aniEndTime at 0 and
		// lastSlotNum at 0.
		if (index == 0) {
			ac.AddKey (1.6f, slotySize * 13.5f);
			ac.AddKey (1.8f, slotySize * 14.2f);
			ac.AddKey (2.0f, slotySize * 14.0f);
			aniEndTime = 2.0f;
			lastSlotNum = 16;
		}
		
		if (index == 1) {
			ac.AddKey (1.6f, slotySize * 14.0f);
			ac.AddKey (1.8f, slotySize * 16.0f);
			ac.AddKey (2.0f, slotySize * 18.0f);
			ac.AddKey (2.2f, slotySize * 19.5f);
			ac.AddKey (2.4f, slotySize * 20.2f);
			ac.AddKey (2.6f, slotySize * 20.0f);
			aniEndTime = 2.6f;
			lastSlotNum = 22;
		}
		
		if (index == 2) {
			ac.AddKey (1.6f, slotySize * 14.0f);
			ac.AddKey (1.8f, slotySize * 16.0f);
			ac.AddKey (2.0f, slotySize * 18.0f);
			ac.AddKey (2.2f, slotySize * 20.0f);
			ac.AddKey (2.4f, slotySize * 22.0f);
			ac.AddKey (2.6f, slotySize * 24.0f);
			ac.AddKey (2.8f, slotySize * 25.5f);
			ac.AddKey (3.0f, slotySize * 26.2f);
			ac.AddKey (3.2f, slotySize * 26.0f);
			aniEndTime = 3.2f;
			lastSlotNum = 28;
		}
		
		if (index == 3) {
			ac.AddKey (1.6f, slotySize * 14.0f);
			ac.AddKey (1.8f, slotySize * 16.0f);
			ac.AddKey (2.0f, slotySize * 18.0f);
			ac.AddKey (2.2f, slotySize * 20.0f);
			ac.AddKey (2.4f, slotySize * 22.0f);
			ac.AddKey (2.6f, slotySize * 24.0f);
			ac.AddKey (2.8f, slotySize * 26.0f);
			ac.AddKey (3.0f, slotySize * 28.0f);
			ac.AddKey (3.2f, slotySize * 30.5f);
			ac.AddKey (3.4f, slotySize * 31.5f);
			ac.AddKey (3.6f, slotySize * 32.2f);
			ac.AddKey (3.8f, slotySize * 32.0f);
			aniEndTime = 3.8f;
			lastSlotNum = 34;
		}
		
		if (index == 4) {
			ac.AddKey (1.6f, slotySize * 14.0f);
			ac.AddKey (1.8f, slotySize * 16.0f);
			ac.AddKey (2.0f, slotySize * 18.0f);
			ac.AddKey (2.2f, slotySize * 20.0f);
			ac.AddKey (2.4f, slotySize * 22.0f);
			ac.AddKey (2.6f, slotySize * 24.0f);
			ac.AddKey (2.8f, slotySize * 26.0f);
			ac.AddKey (3.0f, slotySize * 28.0f);
			ac.AddKey (3.2f, slotySize * 30.0f);
			ac.AddKey (3.4f, slotySize * 32.0f);
			ac.AddKey (3.6f, slotySize * 34.0f);
			ac.AddKey (3.8f, slotySize * 36.0f);
			ac.AddKey (4.0f, slotySize * 37.5f);
			ac.AddKey (4.2f, slotySize * 38.2f);
			ac.AddKey (4.4f, slotySize * 38.0f);
			aniEndTime = 4.4f;	
			lastSlotNum = 40;
		}
		
		startCurve = ac;
	}
	
	public void GameReset () {
		
		scaterSlow = false;
		aniCount = 0;
	}
	
	/// <summary>
	/// Builds 20, 27, 34, 41 or 48 slots for index 0 to 4, each enough to hold lastSlotNum plus
	/// two. Start calls this before MakeAnimationCurve, so lastSlotNum is still 0 here.
	/// </summary>
	void CreateSlotBar () {
		
		float cy = sloty - (slotySize * 3.0f);
		
		int lastNumTop = 0;
		int tNum = 0;
		int[] sectionNum = new int[] { 20, 27, 34, 41, 48 };
		for (int i = 0; i < sectionNum [index]; i++) {
			GameObject go = (GameObject)Instantiate(reelImgPref);
			go.transform.SetParent(transform);
			
			SlotData sd = new SlotData ();
			sd.slotImg = go.GetComponent<Image>();
			sd.startY = cy;
			sd.slotImg.rectTransform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			sd.slotImg.rectTransform.anchoredPosition = new Vector3 (slotx, cy);
			// Range with int bounds excludes the upper one, so symbols are 0 to 9 and baseImg
			// needs at least ten sprites.
			tNum = UnityEngine.Random.Range (0, 10);
			if (i >= 2 && i <= 4) {
				saveLastSlotNum [i - 2] = tNum;
			}
			sd.slotImg.sprite = reelImagePack.baseImg[tNum];
			sd.number = tNum;
			
			cy += slotySize;
			
			slotData.Add (sd);
			if (i >= lastSlotNum && lastNumTop < 3) {
				saveLastSlotNum [lastNumTop++] = tNum;
			}
		}
	}
	
	/// <summary>
	/// Slots 2 to 4 start at -236, 0 and 236, so the reel first shows the last spin's symbols.
	/// Slots before lastSlotNum get new random symbols. Landing slots keep what SetLastNumber
	/// wrote, and the first three are saved for the next spin.
	/// </summary>
	void InitSlotBar () {
		
		float cy = sloty - (slotySize * 3.0f);
		
		int lastNumTop = 0;
		int tNum = 0;
		for (int i = 0; i < slotData.Count; i++) {
			SlotData sd = slotData [i];
			sd.startY = cy;
			sd.slotImg.rectTransform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			sd.slotImg.rectTransform.anchoredPosition = new Vector3 (slotx, cy, 2.0f);
			tNum = UnityEngine.Random.Range (0, 10);
			if (i >= 2 && i <= 4) {
				tNum = saveLastSlotNum [i - 2];
			}
			if ( i < lastSlotNum ) {
				sd.slotImg.sprite = reelImagePack.baseImg[tNum];
				sd.number = tNum;
			}
			else {
				tNum = sd.number;
				sd.slotImg.sprite = reelImagePack.baseImg[sd.number];
			}
			
			cy += slotySize;
			
			if (i >= lastSlotNum && lastNumTop < 3) {
				saveLastSlotNum [lastNumTop++] = tNum;
			}
		}
	}
	
	/// <summary>
	/// Stops any spin still running so two coroutines never move the same strip.
	/// </summary>
	public void Play () {
		
		if (c != null) {
			StopCoroutine (c);
			c = null;
		}
		
		action = true;
		endAni = false;
		
		InitSlotBar ();
		
		c = StartCoroutine ( IReelWheel () );
		
	}
	
	/// <summary>
	/// Writes the three landing slots, from the lowest in view to the highest; the caller does this
	/// before Play so InitSlotBar keeps them.
	/// </summary>
	public void SetLastNumber (int n1,int n2,int n3) { 
		SlotData sd = slotData [lastSlotNum];
		sd.number = n1;sd.slotImg.sprite = reelImagePack.baseImg[n1];
		sd = slotData [lastSlotNum + 1];
		sd.number = n2;sd.slotImg.sprite = reelImagePack.baseImg[n2];
		sd = slotData [lastSlotNum + 2];
		sd.number = n3;sd.slotImg.sprite = reelImagePack.baseImg[n3];
		
	}

	public void SetLastNumber (int off, int n) { 
		SlotData sd = slotData [lastSlotNum+off];
		sd.number = n;
		sd.slotImg.sprite = reelImagePack.baseImg[n];
			
	}

	/// <summary>
	/// Places every slot one height apart and moves the whole strip down by value, so the curve's
	/// output is how far the reel has scrolled.
	/// </summary>
	void WheelRoll (float value) {
		
		float cy = sloty - ( slotySize * 3.0f ) - value;
		
		for ( int i = 0; i < slotData.Count; i++ ) {
			slotData [i].slotImg.rectTransform.anchoredPosition = new Vector3 (slotx, cy, 0.0f);
			cy += slotySize;
		}
	}



	public int GetLastNumber(int offset) {
		return slotData [lastSlotNum + offset].number;
	}

	/// <summary>
	/// Gives the strip index of a landing slot, not its symbol.
	/// </summary>
	public int GetLastIndex(int offset) {
		return lastSlotNum + offset;
	}
	
	public void ScatterSlow() {
		
		scaterSlow = true;
	}
	
	public bool GetAction() { 
		return action;
	}
	
	void Update () {
		
	
	
	}
	
	/// <summary>
	/// Time runs at 1.2 times real time, so the 2.0 s curve of index 0 plays in about 1.67 s.
	/// timescale stays 1 and does not change the curve.
	/// </summary>
	IEnumerator IReelWheel () {
		
		float timescale = 1.0f;
		float ptime = 1.2f;
		
		float time = 0;
		
		
		while ( true) {
			
			time += ( Time.deltaTime * ptime );
			// Stops at the frame that would pass the end, drawing the final key first.
			if ( time >= aniEndTime ) {
				WheelRoll (startCurve.Evaluate (aniEndTime));
				break;
			}
			
			float y = startCurve.Evaluate ( time * timescale );
			
			WheelRoll (y);
			
			yield return null;
		}
		
		// Cleared only after the final frame is drawn, which ReelWait in the main controller uses
		// to tell when every reel has stopped.
		action = false;
		
		// Needs an AudioSource on the same object.
		GetComponent<AudioSource>().PlayOneShot (stopReel);
	}
}
