using UnityEngine;

/// <summary>
/// The shared sound clips, on the scene object named "SoundClipPack".
/// </summary>
public class SoundClipPack : MonoBehaviour
{
	public AudioClip buttonClick;
}
