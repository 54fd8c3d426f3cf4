using UnityEngine;

public class TCPOpening : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /**
     * 게임 시작 테스트
     */
    public virtual float StartOpening()
    {
        return 0.0f;
    }
}
