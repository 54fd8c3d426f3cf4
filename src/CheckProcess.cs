/*
 * Logs, fetches the list of running processes and returns false when Start calls it; if fetching
 * throws, it logs the exception message and returns false as well.
 */
using System.Diagnostics;
using UnityEngine;

public class CheckProcess : MonoBehaviour {
    public string productName;
	// Use this for initialization
	private void Start () {        
        CheckDuplicateProcess();

	}

    public bool CheckDuplicateProcess()
    {
        try
        {
            UnityEngine.Debug.Log("CheckProcess");
            Process[] localByNameET = Process.GetProcesses();

            return false;
        }
        catch (System.Exception exc)
        {
            UnityEngine.Debug.Log("Process Expction" + exc.Message);
            return false;
        }
    }
}
