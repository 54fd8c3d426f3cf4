using UnityEngine;

/// <summary>
/// Holds the symbol sprites; a symbol number indexes baseImg, so it needs at least 10 entries.
/// </summary>
public class STReelImagePack : MonoBehaviour {
	public Sprite[] baseImg;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
