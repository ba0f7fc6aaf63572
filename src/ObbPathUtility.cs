/*
 * Checks for the expansion obb file on Android startup before moving to the resource-check scene.
 * Start asks the current Unity activity for its obb directory and appends the file name. It then
 * requires the file to exist and hold at least 8 bytes, reads a 4-byte big-endian header value and
 * sets the static ready flag. Update then loads the next scene once the file is ready and no error
 * was flagged; otherwise it logs the failure once.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// obb坑爹代码方案
/// </summary>
public class ObbPathUtility : MonoBehaviour
{
    public static string RawObbPath = string.Empty;
    public static string MountedObbPath = string.Empty;
    public static bool isObbPathReady = false;
    private string firstScene = "GoogleObbScene";
    private string ObbName = "/main.3.com.weldedor.lhsl.obb";
    public byte[] EndTag = new byte[] {0x55, 0xAA, 0xAA, 0x55};
    private bool isMouted;
    private bool isShowMsgBox;
    private bool obbhasError;

    public GameObject ObbCheckFailedMsg;
    public UICamera Cam;

    void Start()
    {
        //判断Obb本地文件是否存在
        string hostObbDir = string.Empty;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                hostObbDir = jo.Call<string>("UnityGetObbPath");
                Debug.Log("obbPathFromAndroid: " + hostObbDir);
            }
        }
        // An empty directory from Android flags an error without any log.
        if (!string.IsNullOrEmpty(hostObbDir))
        {
            RawObbPath = hostObbDir + ObbName;
            if (File.Exists(RawObbPath))
            {
                FileInfo tempInfo = new FileInfo(RawObbPath);
                long tempLength = tempInfo.Length;
                // Files shorter than 8 bytes are rejected as an error.
                if (tempLength >= 8)
                {
                    using (var tempStream = new BinaryReader(File.Open(RawObbPath, FileMode.Open)))
                    {   
                        tempStream.BaseStream.Seek(0, SeekOrigin.Begin);
                        byte[] tempFileLength = tempStream.ReadBytes(4);
                        bool iIsLittleEndian = BitConverter.IsLittleEndian;
                        //如在小尾且当Int64有意义时用所有字节调用Reverse()方法  
                        if (iIsLittleEndian)
                        {
                            // The header is treated as big-endian. On little-endian hardware the 4
                            // bytes are reversed before conversion, so bytes 00 00 01 00 give 256.
                            Array.Reverse(tempFileLength);
                        }
                        uint length = BitConverter.ToUInt32(tempFileLength,0);
                        Debug.Log("totalLength is " + length);
                        Int64 I64hostTotalLength = Convert.ToInt64(length);
                        Debug.Log("hostTotalLength is " + I64hostTotalLength);

                        // The header value is only logged, and readiness is set whatever it holds.
                        isObbPathReady = true;
                    }
                }
                else
                {
                    isObbPathReady = false;
                    obbhasError = true;
                    Debug.Log("Error: Obb File Size is Too Small : " + RawObbPath);
                }
            }
            else
            {
                obbhasError = true;
                Debug.Log("Failed to Find Obb File From : " + RawObbPath);
            }
        }
        else
        {
            obbhasError = true;
        }
    }

    void Update()
    {
        // Start runs before the first Update, so both flags are already decided here. While they
        // hold, LoadLevel is called on every Update.
        if (isObbPathReady && !obbhasError)
        {
            Debug.Log("开始加载主场景！");
            Application.LoadLevel("HKScene_ResCheck");
        }
        else
        {
            // isShowMsgBox makes the failure log appear only once.
            if (!isShowMsgBox)
            {
                isShowMsgBox = true;
                Debug.Log("Obb File Has Error,Show Quit MsgBox");
            }
        }
    }

    void OnObbCheckFailedMsgClick()
    {
        Debug.Log("Application Quit: By Obb Check MsgBox");
        // Quits the application when this handler is invoked.
        Application.Quit();
    }
}
