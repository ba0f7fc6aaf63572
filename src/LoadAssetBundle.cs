/*
 * Debug panel for asset bundle work. Its buttons start a resource check reported through
 * _resCheckHandle, load a scene from its bundle, load a monster prefab, run LZMA compress and
 * decompress round trips, and log the MD5 hashes of two files. The scene bundle is kept in
 * _sceneBundle so that OnLevelWasLoaded can unload it once the level has loaded.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class LoadAssetBundle : MonoBehaviour
{
	private AssetBundle _sceneBundle;

	/// <summary>
	/// Progress callback for StartResCheck. It logs every progress report and adds a completion
	/// message at the ResRebuildFinish stage.
	/// </summary>
	private static HKResCheckManager.ResCheckStateHandle _resCheckHandle = delegate(ResCheckStage _type, float _progress, string _info) { 
		HKDebug.Log("progress = "+_progress);
		if(_type == ResCheckStage.ResRebuildFinish){
			HKDebug.Log("资源重新构建完成!!!");
		}
	};



	void Start()
	{
			
	}
	
	void Update()
	{
		
	}

	void OnLevelWasLoaded(int level)
	{
		// Unload(false) frees the bundle but keeps the objects already loaded from it, so the new
		// scene stays intact.
		if (_sceneBundle != null) {
			_sceneBundle.Unload (false);
			_sceneBundle = null;
		}
	}

	IEnumerator EXEUNCOMPRESS(){
		string FromUrl = HKResouseload.Instance.localurl + "/IOS/Compress/Scene/HKVersion.assetBundle.compress";
		string ToUrl = HKFileHelper.GetLocalPath() +"/szwtest/3.assetBundle";
		AssetBundle AssetBundleCsv = new AssetBundle();
		WWW www = new WWW (FromUrl);
		yield return www;
		HKFileHelper.CreateDirInfo (ToUrl);
	}

	void execCompress(){
		// Reads the whole compressed file into memory, decompresses it with LZMA to ToUrl, then
		// deletes the compressed source.
		string FromUrl = Application.streamingAssetsPath + "/IOS/Compress/Scene/HKVersion.assetBundle.compress";
		string ToUrl = HKFileHelper.GetLocalPath() +"/szw.assetBundle";

		FileStream fs =new FileStream(FromUrl, FileMode.Open);

		byte[] bytes = new byte[(long)fs.Length];
		fs.Read(bytes,0,bytes.Length);
		fs.Seek(0, SeekOrigin.Begin);
		fs.Flush();
		fs.Close();

		HKFileHelper.DecompressByteLZMA(bytes, ToUrl);
		File.Delete(FromUrl);
	}

	void Compress() {
		string source = Application.streamingAssetsPath + "/IOS/Compress/Scene/szwtest.txt";
		string target = HKFileHelper.GetLocalPath() + "/szwtest.assetBundle";
		HKFileHelper.CompressFileLZMA(source, target);
	}

	/// <summary>
	/// Reads the file that Compress writes and decompresses it into the a.txt path, so running
	/// Compress and then this makes a round trip.
	/// </summary>
	void DeCompress() {
		string source = Application.streamingAssetsPath + "/IOS/Compress/Scene/a.txt";
		string target = HKFileHelper.GetLocalPath() + "/szwtest.assetBundle";
		FileStream fs =new FileStream(target, FileMode.Open);
		
		byte[] bytes = new byte[(long)fs.Length];
		fs.Read(bytes,0,bytes.Length);
		fs.Seek(0, SeekOrigin.Begin);
		fs.Close();

		HKFileHelper.DecompressByteLZMA(bytes, source);
	}

	void OnGUI() {
		if(GUILayout.Button("Check Res", GUILayout.Width(200), GUILayout.Height(100))){
			HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().StartResCheck(_resCheckHandle);
		}

		if (GUILayout.Button ("Load Scene")) {
			string sceneName = "HKInstance_C1S1_AB";

			string bundlePath;
			HKAssetContentItem contentItem;
			// Makes two lookups: scene name to bundle path, then bundle path to content item. If
			// either lookup misses, the button does nothing.
			if (HKResLoad.assetContentItemDic.TryGetValue (sceneName, out bundlePath)) {
				if (HKResCheckManager.assetBundleDic.TryGetValue (bundlePath, out contentItem)) {
					HKDebug.Log("bundle name ="+contentItem.bundleName);
					// The path is built as local root/kind/bundleName.suffix.
					string _assetBundleFilePath = HKFileHelper.GetLocalPath () + "/" + contentItem.kind + "/" + contentItem.bundleName + "." + HKResCheckManager.outputLocalPathSuffix;
					// The bundle is opened before LoadLevel so the scene can be found in it, and
					// the reference is stored for later unloading.
					AssetBundle ab = AssetBundle.CreateFromFile (_assetBundleFilePath);
					Application.LoadLevel ("HKInstance_C1S1_AB");
					_sceneBundle = ab;
				}
			}


		}

		if(GUILayout.Button("Load CH_M001")){

			// Logs the runtime type of the loaded object to show what Load returned.
			UnityEngine.Object abobj =HKResLoad.GetInstance().Load("CH_M001", true, AssetBundleType.Prefab, "HKSprite/HKMonster", false);
			HKDebug.Log("type of = " + abobj.GetType().Name);
		}

		if(GUILayout.Button("Decompress AB")){
			StartCoroutine(EXEUNCOMPRESS());
		}
		if(GUILayout.Button("Compress txt")){
			Compress();
		}
		if(GUILayout.Button("DECompress txt")){
			DeCompress();
		}
		if(GUILayout.Button("MD5")){
			string md51 = HKFileHelper.GenerateFileMD5Upper("D:/SytelixAssetBundle/Scene/C1S1_FX.assetBundle");
			HKDebug.Log("md5 = "+md51);
			string md52 = HKFileHelper.GenerateFileMD5Upper("Assets/StreamingAssets/IOS/Source/Scene/C1S1_FX.assetBundle");
			HKDebug.Log("md502 = "+md52);
		}
	}

}
