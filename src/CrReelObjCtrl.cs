using UnityEngine;

/// <summary>
/// Removes a reel symbol once it has scrolled below the visible reel area.
/// </summary>
public class CrReelObjCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
		// Threshold is in anchored UI units, so it depends on the parent RectTransform's layout.
		if (GetComponent<RectTransform> ().anchoredPosition.y < -200) {
			DestroyImmediate (gameObject);
		}
	}
}
