/*
 * Endpoint entry read by ConnectToServer, which replaces ip with the fetched address.
 */
using UnityEngine;

public class IPList : MonoBehaviour {
		
	public string ip;
    public int port;
    public bool use = false;

    public string domain; //도메인
}
