using UnityEngine;

/// <summary>
/// The scene's root UI; ResetPanel puts its panels back closed.
/// </summary>
public class UUIRootWindow : MonoBehaviour
{
	public static UUIRootWindow Instance;

	public GameObject[] panels;

	void Awake ()
	{
		Instance = this;
	}

	public void ResetPanel ()
	{
		foreach (GameObject panel in panels) {
			panel.SetActive (false);
		}
	}
}
