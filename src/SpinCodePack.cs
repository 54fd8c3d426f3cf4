using System.Collections;
using UnityEngine;

/// <summary>
/// Sends the play log to the backend; error is 0 when the backend took it ("1"), else 1.
/// </summary>
public class SpinCodePack
{
	public static readonly SpinCodePack Instance = new SpinCodePack ();

	public int error = 0;
	public bool running = false;

	public IEnumerator SetLog ()
	{
		return SetLog (null, 0, 0, 0, string.Empty);
	}

	public IEnumerator SetLog (int[] reels, int bet, int score, int multi, string code)
	{
		string url = string.Format ("{0}?user_id={1}&room_id={2}&reels={3}&bet={4}&score={5}&multi={6}&code={7}",
			WWWLocated.Instance.spinLog, System.Uri.EscapeDataString (MyInfo.Instance.userID), GameInfo.Instance.roomID,
			reels == null ? string.Empty : string.Join (",", reels), bet, score, multi, System.Uri.EscapeDataString (code));
		WWW www = new WWW (url);
		yield return www;
		error = (www.error == null && www.text == "1") ? 0 : 1;
	}
}
