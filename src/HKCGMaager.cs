/*
 * Singleton MonoBehaviour holding CG objects and a MediaPlayerCtrl. OnEnd calls Init on
 * HKDefaultSceneResCheck, and DesCGUManager destroys magerObj.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 快审CG
/// </summary>
public class HKCGMaager : HKSingletonMonoBehaviour<HKCGMaager>
{
	public GameObject magerObj;
	public GameObject cgObj;
	public MediaPlayerCtrl scrMedia;

	void Start()
	{

	}

    void OnEnd()
    {
		HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().Init();
    }



    /// <summary>
    /// 播放CG
    /// </summary>
    public void ShowCG()
    {

    }
	//销毁cg
    public void DesCGUManager()
    {
		GameObject.Destroy(magerObj);
    }



    
	void Update()
	{
		
	}
}
