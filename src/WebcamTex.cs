/*
 * Decodes incoming H263 data through a native library into the assigned texture; StreamMain
 * registers OnRead as its stream callback. Start sizes the buffer at three bytes per pixel
 * (320x240 gives 230400 bytes), so tex must be set before Start and keep that size.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class WebcamTex : MonoBehaviour
{
    public Texture2D tex;
	private int		ocount;
	private byte[] outdata;

    [DllImport("H263Lib")]
    private static extern void H263Init(int width, int height);
    [DllImport("H263Lib")]
    private static extern int H263Decompress(byte[] cdata, int count, byte[] outdata, int ocount);
	// Use this for initialization
	void Start ()
    {
        H263Init(tex.width, tex.height);

        ocount = tex.width * tex.height * 3;
        outdata = new byte[ocount];

        for (int i = 0; i < outdata.Length; i++)
        {
            outdata[i] = 0;
        }
	}

    public void OnRead(byte[] buffer, int size)
    {
        if (H263Decompress(buffer, size, outdata, ocount) == 1)
        {
            Color[] cs = new Color[tex.width * tex.height];
            int j = 0;

            for (int i = 0; i < tex.width * tex.height; i++)
            {
                // Reads each pixel's three decoded bytes in reverse order, so bytes 10, 20, 30
                // become Color32(30, 20, 10, 255).
                cs[i] = new Color32(outdata[j + 2], outdata[j + 1], outdata[j], 255);
                j += 3;
            }
            tex.SetPixels(cs);
            tex.Apply(false);
        }
    }
}
