/*
 * Sets up the arena scene. It places the hero and requests the battlefield from the server. It
 * then uses heroEnterPoint to work out which of two doors the hero starts at and turns the hero to
 * face the other one. Finally it sets the camera, loads level 10001 and opens the arena window.
 * Static fields carry state shared with other code; ExitScene resets isRobot and IsBronInOneDoor
 * and destroys targetSprite.
 */
using System;
using UnityEngine;

public class HKScene_LaiTaiSai : HKSceneStateBaseModel
{
    public static Vector3 oneDoorBronPoint = new Vector3(-3, 2, 35);
    public static Vector3 twoDoorBronPoint = new Vector3(-3, 2, -35);

    public static Vector3 heroEnterPoint = Vector3.zero;

	public static int instanceModelId = 1;  //页面Id

    public static bool isRobot = false;

    public static bool IsBronInOneDoor = false;

    public HKScene_LaiTaiSai()
        : base()
    {
    }

    public override void EnterScene(string _nextName = null, Action _loadEndEvent = null)
    {
        base.EnterScene(_nextName, null);

        HKSingletonMonoBehaviour<HKLoadSpriteManager>.GetInstance().LoadSpriteByFullPath("HKUI/Prefab/UI Root (3D)");
        Camera camera = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetMainCamera();
        //打开UI
         HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenRoot(HKUIDefine.RootType.GuanQiaUI);

		//重置下主角坐标
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position = new Vector3(0, 0.5f, 0);

        //战场申请
        HKRequestManager.getInstance().enterZhanChang();

		HKDebug.Log("进入战场的点====" + heroEnterPoint);

		//判断是否再1点
        float zabsolute= Mathf.Abs(heroEnterPoint.z - oneDoorBronPoint.z);
        // A z within 5 units of door one counts as door one. For example, z 33 gives |33 − 35| =
        // 2, so door one; the default zero gives 35, so door two.
        if (zabsolute<5)
        {
            // Only ever set to true here; ExitScene sets it back to false.
            IsBronInOneDoor = true;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(twoDoorBronPoint);
            HKDebug.Log("出生在1点");
        }
        else
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(oneDoorBronPoint);
            HKDebug.Log("出生在2点");
        }
        setCamera();
        HKSingletonMonoBehaviour<HKGuanQiaPlay>.GetInstance().LordGuanQia(10001);
        

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow);
		
        if (_loadEndEvent != null)
        {
            _loadEndEvent();
        }
    }

    /// <summary>
    /// Gives the follow transform a fixed pose that does not depend on which door the hero started
    /// at.
    /// </summary>
    private void setCamera()
    {
        Transform target = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetCameraFloowTarget(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.gameObject);
        HKSmoothFollow smoothFollow = HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow();
        smoothFollow.distance = 8.12f;
        smoothFollow.height = 6.69f;

        smoothFollow.transform.localPosition = new Vector3(3.220281f, 9.528059f, 40.21943f);
        smoothFollow.transform.localEulerAngles = new Vector3(39.48483f, -130, -1.106221f);


        HKSingletonMonoBehaviour<HKCameraManager>.GetInstance().GetSmoothFollow().target = target;
    }

    public override void ExitScene()
    {
        isRobot = false;
        IsBronInOneDoor = false;
        if (targetSprite != null)
        {
            GameObject.Destroy(targetSprite.gameObject);
            targetSprite = null;
        }
        

        base.ExitScene();
    }

    public static HKSpriteL targetSprite;
}
