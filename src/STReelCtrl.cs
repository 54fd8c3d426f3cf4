/*
 * Runs one round of a four-reel slot game on a Unity UI and keeps the coin, bonus and multiplier
 * labels in step with it. Start finds the labels and the spin button under Canvas/UI, sets the
 * coin balance to 10000 and fills in the counters. PressReel gets a result array from the
 * STReelResultCode component, loads each reel's three landing symbols, colours the background for
 * the multiplier, counts down a 50-coin bet and starts every reel together with ReelWait. ReelWait
 * waits for all reels to stop, blinks the winning lines, counts up any win and, while auto-spin is
 * on, calls PressReel again, so spins chain until Stop is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class STReelCtrl : MonoBehaviour {

	/// <summary>
	/// Only entries 0 to 3 are used, by PressReel and ReelWait, so the array needs at least four
	/// reels.
	/// </summary>
	public STReelOneCtrl[] reelCtrl;
	public Image backColorImg;
	/// <summary>
	/// Indexed 0, 1 and 2 for the top, middle and bottom lines, in step with lineCoro and the top,
	/// middle and bottom flags.
	/// </summary>
	public GameObject[] resultLines;
	public Sprite[] buttonSpr;
	public GameObject subMenuPanel;

	/// <summary>
	/// True from PressReel until ReelWait's one-second pause ends, so a second press cannot start a
	/// spin over a running one.
	/// </summary>
	private bool action = false;
	private bool top = false;
	private bool middle = false;
	private bool bottom = false;

	/// <summary>
	/// One blink coroutine per result line; null means that line is not blinking, and OffLine
	/// returns every slot to null.
	/// </summary>
	Coroutine[] lineCoro = new Coroutine[3];

	
	private int gameScore = 0;

	
	 
	private Transform winPanel;
	private Text winScoreText;
	private Text giftText;
	private Text coinText;
	private Text moneyText;
	private Text roomText;
	private Text multiText;
	private Text fevText;

	private Image spinButtonImg;
	private Text spinButtonText;


	/// <summary>
	/// Auto-spin flag set by the spin button; while it is true, each finished spin starts the next
	/// one from ReelWait.
	/// </summary>
	private bool play = false;


	void Start () {
		Transform trCanvas = GameObject.Find("Canvas").transform;
		Transform UITr = trCanvas.FindChild ("UI");

		winPanel = UITr.FindChild("WinPanel");
		winScoreText = winPanel.FindChild ("Score").GetComponent<Text> ();

		Transform coinTr = UITr.FindChild ("Coins");
		giftText = coinTr.FindChild ("Gift").GetComponent<Text> ();
		coinText = coinTr.FindChild ("Coin").GetComponent<Text> ();
		moneyText = coinTr.FindChild("Money").GetComponent<Text>();
		multiText = coinTr.FindChild ("Multi").GetComponent<Text> ();
		fevText = coinTr.FindChild ("Fev").GetComponent<Text> ();
		roomText = coinTr.FindChild ("Room").GetComponent<Text> ();

		Transform buttonTr = UITr.FindChild ("Buttons");
		spinButtonImg = buttonTr.FindChild("SpinButton").GetComponent<Image>();
		spinButtonText = buttonTr.FindChild("SpinButton").GetChild(0).GetComponent<Text>();
		spinButtonText.text = "Start";


		MyInfo.Instance.SetCoin (10000);
		giftText.text = GameInfo.GetMoneyString(MyInfo.Instance.GetBonus());
		coinText.text = GameInfo.GetMoneyString(MyInfo.Instance.GetCoin());
		moneyText.text = GameInfo.GetMoneyString(MyInfo.Instance.GetMoney());
		multiText.text = "1";
		fevText.text = "0";
		roomText.text = "1 - 1";
	}

	void Update () {
	}

	/// <summary>
	/// Only multipliers 1, 2, 3, 5 and 10 get a colour; any other value leaves the opaque black set
	/// first.
	/// </summary>
	void SetBackColor(int multi) {
		Color backColor = new Color (0.0f, 0.0f, 0.0f);
		if (multi == 1) {
			backColor = Color.white;
		}
		if (multi == 2) {
			backColor = Color.green;
		}
		if (multi == 3) {
			backColor = new Color (0.1647059f, 0.1647059f, 0.9215687f);
		}
		if (multi == 5) {
			backColor = new Color (1.0f, 0.3098039f, 0.3098039f);
		}
		if (multi == 10) {
			backColor = new Color (1.0f, 0.0f, 1.0f);
		}
		backColorImg.color = backColor;
	}

	/// <summary>
	/// Even steps show the line and odd steps hide it, so it is on for half a second and off for
	/// half a second; the outer loop never ends, and only OffLine stops it.
	/// </summary>
	IEnumerator LineDraw(int off) {
		while (true) {
			int i = 0;
			while (i < 10) {
				if (i % 2 == 0) {
					resultLines [off].SetActive (true);
				} else {
					resultLines [off].SetActive (false);
				}
				yield return new WaitForSeconds(0.5f);
				++i;
			}
		}
	}

	void OffLine() {
		for (int i = 0; i < 3; i++) {
			if (lineCoro [i] != null) {
				StopCoroutine (lineCoro [i]);
				resultLines [i].SetActive (false);
				lineCoro [i] = null;
			}
		}
	}

	/// <summary>
	/// Polls once per frame and leaves the inner loop at the first reel that is still spinning, so
	/// the block below runs once, on the first frame all four reels are still.
	/// </summary>
	IEnumerator ReelWait() {
		while (true) {
			bool l_ok = true;
			for (int i = 0; i < 4; ) {
				if (reelCtrl [i].GetAction ()) {
					l_ok = false;
					break;
				}
				i++;
			}
			
			if (l_ok) {
				yield return new WaitForSeconds (1.0f);
				// Cleared after the one-second pause, so a PressReel during it is ignored and the
				// lines below are this spin's.
				action = false;
				OffLine (); 
				if (top) {
					lineCoro [0] = StartCoroutine (LineDraw (0));
				}
				if (middle) {
					lineCoro [1] = StartCoroutine (LineDraw (1));
				}
				if (bottom) {	
					lineCoro [2] = StartCoroutine (LineDraw (2));
				}
				if (gameScore > 0) {
					StartCoroutine (EatCoin (gameScore));
				}
				if (play) {
					PressReel ();
				}
				break;
			}


			yield return null;
		}
	}

	public void PressReel() {
		if (action == true) {
			return;
		}
		OffLine ();
		action = true;
		string code = string.Empty;
		Debug.Log (code);
		// Index 0 of the result is the multiplier; the out flags tell which of the three lines
		// win.
		int[] reelNum = GetComponent<STReelResultCode> ().GetReelArray (code, out top, out middle, out bottom);

		// Indices 2 to 5 give the first landing symbol of reels 0 to 3, 6 to 9 the second and 10
		// to 13 the third, so the array is read four at a time. These calls must come before Play:
		// Play re-randomizes only the slots before the landing slots and keeps these.
		reelCtrl [0].SetLastNumber (reelNum [2], reelNum [6],reelNum [10]);
		reelCtrl [1].SetLastNumber (reelNum [3], reelNum [7],reelNum [11]);
		reelCtrl [2].SetLastNumber (reelNum [4], reelNum [8],reelNum [12]);
		reelCtrl [3].SetLastNumber (reelNum [5], reelNum [9],reelNum [13]);


		SetBackColor (reelNum [0]);
		multiText.text = reelNum [0].ToString();

		// Not awaited, so the bet countdown runs while the reels spin.
		StartCoroutine (PlayBetCoin (50));
		for (int i = 0; i < 4; i++) {
			reelCtrl [i].Play ();
		}

		// Started after every Play call, so the reels already report action when ReelWait first
		// checks them.
		StartCoroutine (ReelWait ());
	}

	/// <summary>
	/// The button's label holds the state: "Start" means idle. Pressing Stop only clears play, so
	/// the current spin still finishes, but ReelWait starts no new one.
	/// </summary>
	public void PressSpinButton() {
		if (spinButtonText.text == "Start") {
			spinButtonText.text = "Stop";
			play = true;
			PressReel ();
			spinButtonImg.sprite = buttonSpr [1];
		} else {
			spinButtonText.text = "Start";
			play = false;
			spinButtonImg.sprite = buttonSpr [0];
		}
	}

	public void PressSubMenu() {
		if (!subMenuPanel.activeSelf) {
			subMenuPanel.SetActive (true);
		} else {
			subMenuPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Picks the count-up step for a win by size band. For example, a score of 350 falls in the 200
	/// to 499 band and gives 4.
	/// </summary>
	int GetDegreeFromValue(int score) {
		 
		int degree = 4;
		if (score < 20) {
			degree = 1;
		}
		if (score >= 20 && score < 200) {
			degree = 2;
		}
		if (score >= 200 && score < 500) {
			degree = 4;
		}
		if (score >= 500 && score < 1000) {
			degree = 6;
		}
		if (score >= 1000 && score < 2000) {
			degree = 10;
		}
		if (score >= 2000) {
			degree = 20;
		}
		return degree;
	}
	/// <summary>
	/// Shows the win panel and ticks every 0.05 s, raising the shown bonus by degree times
	/// GetReelPerMoney and lowering the shown score by degree. A score of 350 with step 4 takes 88
	/// ticks, about 4.4 s. The stored bonus grows by exactly score at the end, and WriteBonus then
	/// replaces the shown value.
	/// </summary>
	IEnumerator EatCoin(int score) {
		winPanel.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		int save = score;
		int degree = GetDegreeFromValue (score);
		int coin = 0;
		coin = MyInfo.Instance.GetBonus ();

		for (int i = 0; i < score; ) {
			
			yield return new WaitForSeconds (0.05f);
			coin += degree * GameInfo.Instance.GetReelPerMoney ();
			giftText.text = string.Format ("{0:#,0}", coin);

			save -= degree;
			winScoreText.text = string.Format ("{0}", save);
			i += degree;
		}
		MyInfo.Instance.SetBonus (MyInfo.Instance.GetBonus () + score);
		giftText.text = MyInfo.Instance.WriteBonus ();

		winPanel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Bands the bet into a step size. The fixed bet of 50 falls in 48 to 63 and gives 4, so the
	/// shown coins drop in 13 ticks of 0.05 s.
	/// </summary>
	IEnumerator PlayBetCoin(int bcoin) {
		int degree = 1;
		int score = bcoin;
		if (score >= 16 && score < 32) {
			degree = 2;
		}
		if (score >= 32 && score < 48) {
			degree = 3;
		}
		if (score >= 48 && score < 64) {
			degree = 4;
		}
		if (score >= 64 && score < 80) {
			degree = 5;
		}
		if (score >= 80 && score < 96) {
			degree = 6;
		}
		if (score >= 96) {
			degree = 8;
		}

		int coin = 0;
		coin = MyInfo.Instance.GetCoin ();

		for (int i = 0; i < score; ) {
			yield return new WaitForSeconds (0.05f);
			coin -= degree;
			coinText.text = string.Format ("{0:#,0}", coin);
			i += degree;
		}
		// Reads the stored balance again instead of the local counter, so the balance always falls
		// by exactly bcoin, whatever the ticks showed.
		MyInfo.Instance.SetCoin (MyInfo.Instance.GetCoin () - bcoin);
		coinText.text = MyInfo.Instance.WriteCoin ();
	}
}
