/// <summary>
/// The web backend's addresses, all under one base address, which the start sets; by default
/// this machine.
/// </summary>
public class WWWLocated
{
	public static readonly WWWLocated Instance = new WWWLocated ();

	public string baseUrl = "http://127.0.0.1:8080";

	public string IP { get { return baseUrl + "/getip"; } }
	public string isBB { get { return baseUrl + "/isbb"; } }
	public string roomOut { get { return baseUrl + "/roomout"; } }
	public string logout { get { return baseUrl + "/logout"; } }
	public string spinLog { get { return baseUrl + "/spinlog"; } }
}
