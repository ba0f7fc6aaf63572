/*
 * In Start, compresses a texture and a buffer of 400 random Vector3 values, stores Base64 strings
 * of both, and records the buffer's size before and after compression. OnGUI then shows those
 * sizes and the encoded vectors.
 */
using UnityEngine;

using jaldatec.system;

public class SystemExample04 : MonoBehaviour 
{
    public Texture2D Img;
    
    public string Base64Img;
    public string Base64V3Bytes;
    public float V3KBytes;
    public float V3KBytesCompressed;
    
    public Font TextFont;
    
    void Start ()
    {
        //Compress
        var base64ImgCompress = new ByteArray(this.Img);
        base64ImgCompress.Compress();
        this.Base64Img = base64ImgCompress.Encode64();
        HKDebug.Log(this.Base64Img);
        
        var v3s = new Vector3[400];
        for (int i = 0; i < v3s.Length; i++)
        {
            v3s[i] = Random.insideUnitSphere;
        }
        
        // 3u * 4u is 12, the byte size of one Vector3 made of three 4-byte floats.
        var ba = new ByteArray(400u, 3u * 4u);
        for (int i = 0; i < v3s.Length; i++)
        {
            ba.Write(v3s[i]);
        }
        
        // KbLength is read before and after Compress so the two sizes can be compared.
        this.V3KBytes = ba.KbLength;
        
        ba.Compress();
        this.V3KBytesCompressed = ba.KbLength;
        this.Base64V3Bytes = ba.Encode64();
    }

    void OnGUI()
    {
        GUIStyle bodyStyle = GUI.skin.label; 
        bodyStyle.font = this.TextFont;
        bodyStyle.fontSize = 12;
        
        GUILayout.Label("Compressed Vector3", bodyStyle);
        GUILayout.Label("Original: " + this.V3KBytes + " kb", bodyStyle);
        GUILayout.Label("LZMA Compressed: " + this.V3KBytesCompressed + " kb", bodyStyle);
        
        GUILayout.Space(10f);
        GUILayout.Label(this.Base64V3Bytes, bodyStyle);
    }
}
