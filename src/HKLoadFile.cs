using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class HKLoadFile : HKSingletonMonoBehaviour<HKLoadFile> {

    public void LoadFile(string _pathFile, LoadFileOverHandle _loadOverHandle) {
        if (_loadOverHandle == null)
            return;


        if (string.IsNullOrEmpty(_pathFile))
            return;

        // The caller passes a path relative to the bundled resource root.
        base.StartCoroutine(LoadFileAsSyncByFilePath(GameResources.PathURL + _pathFile, _loadOverHandle));
    }

    public void LoadFileByte(string _pathFile, LoadFileByteOverHandle _loadOverHandle) {
        if (_loadOverHandle == null)
            return;

        if (string.IsNullOrEmpty(_pathFile))
            return;
        base.StartCoroutine(LoadFileByteAsSyncByFilePath(_pathFile, _loadOverHandle));
    }

    public void LoadFileAssetBundle(string _pathFile, LoadFileAssetBundleOverHandle _loadOverHandle) {
        if (_loadOverHandle == null)
            return;
        if (string.IsNullOrEmpty(_pathFile))
            return;
        base.StartCoroutine(LoadFileAssetBundleAsSyncByFilePath(_pathFile, _loadOverHandle));
    }

    IEnumerator LoadFileAsSyncByFilePath(string _filePath, LoadFileOverHandle _loadOverHandle) {
        if (!string.IsNullOrEmpty(_filePath)) {
            if(File.Exists(_filePath)){
                // This only logs whether the file exists; loading goes ahead either way.
                HKDebug.Log("file have true", "g", "HKDEBUG");
            }
            WWW www = new WWW(_filePath);
            // Yielding the WWW object suspends the coroutine until the request completes.
            yield return www;

            string result = www.text;
            
            HKDebug.Log("www.size = " +www.size + "=======file path = "+ _filePath + "  result size = " + result.Length, "g", "iostest");
          
            if (_loadOverHandle != null)
                _loadOverHandle(result);
        }
    }

    IEnumerator LoadFileByteAsSyncByFilePath(string _filePath, LoadFileByteOverHandle _loadOverHandle) {
        if (!string.IsNullOrEmpty(_filePath)) {
            WWW www = new WWW(_filePath);
            yield return www;

            byte[] result = www.bytes;

            if (_loadOverHandle != null)
                _loadOverHandle(result);
        }
    }
    
    IEnumerator LoadFileAssetBundleAsSyncByFilePath(string _filePath, LoadFileAssetBundleOverHandle _loadOverHandle) {
        if (!string.IsNullOrEmpty(_filePath)) {
            WWW www = new WWW(_filePath);
            yield return www;

            AssetBundle result = www.assetBundle;

            if (_loadOverHandle != null)
                _loadOverHandle(result);
        }
    }

    public delegate void LoadFileOverHandle(string _result);
    public delegate void LoadFileByteOverHandle(byte[] _result);
    public delegate void LoadFileAssetBundleOverHandle(AssetBundle bundle);
}
