/// <summary>
/// Holds only a public flag; the shown heartbeat logic reads GameInfo, not this component.
/// </summary>
public class HeartBeatCtrl : UnityEngine.MonoBehaviour {

    public bool heartBeatOn;

	// Use this for initialization
	void Start () 
    {
	}
}
