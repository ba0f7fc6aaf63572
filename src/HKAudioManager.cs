using UnityEngine;

/**
* 类名: HKAudioManager.cs
* 描述: 音频管理类
*/
public class HKAudioManager : HKSingletonMonoBehaviour<HKAudioManager>
{


}
