/*
 * Handles a found arena opponent: reads the hero's entry slot and position, then the opponent's
 * name, id and level, and shows them in the match window, which returns how long to wait. After
 * that delay, a player still in the main city is sent to the arena scene by loading screen.
 * Elsewhere the hero is placed at the stored entry point and turned toward the opposite door, the
 * match window is swapped for the instance window, a dead hero is revived at full HP, and the
 * enter-battlefield request is sent.
 */
using UnityEngine;

public class C_101322_LeiTaiSaiMatchIngRole
{
	private static vp_Timer.Callback cbTargetFound;
	
	public static void parseData()
	{
		int beziIndex = HKNetCore.HKNetWorkMessageBack.ReadInt();
		Vector3 beziPos = Vector3.zero;
		beziPos.x = HKNetCore.HKNetWorkMessageBack.ReadInt();
		beziPos.y = HKNetCore.HKNetWorkMessageBack.ReadInt();
		beziPos.z = HKNetCore.HKNetWorkMessageBack.ReadInt();

		// Kept in a static field so the delayed callback below reads the same value.
		HKScene_LaiTaiSai.heroEnterPoint = beziPos;

		string name = HKNetCore.HKNetWorkMessageBack.ReadString();
		int id = HKNetCore.HKNetWorkMessageBack.ReadInt();
		short level = HKNetCore.HKNetWorkMessageBack.ReadShort();
		GameObject window = HKSingletonMonoBehaviour<HKUIManager>.GetInstance().GetWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow, false);
		JingJiChang1V1MathWindow mathWindow = window.GetComponent<JingJiChang1V1MathWindow>();
		// 弹出等待 0-2秒进入场景面板info01
		float delayTime = mathWindow.findOtherPlayer(name, id, beziIndex, level);

		vp_Timer.In(delayTime, ()=>{
			if (HKToolsUtil.GetCurrentSceneNameByRuntime() == "HKScene_MainCity")
			{
				HKSingletonMonoBehaviour<HKLoadSceneManager>.GetInstance().LoadSceneByLoadingScene("HKScene_LeiTaiSai", null);
			}
			else
			{
				// A zero vector counts as no entry point, so the hero keeps its current position
				// and facing.
				if (Vector3.zero != HKScene_LaiTaiSai.heroEnterPoint)
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.position = HKScene_LaiTaiSai.heroEnterPoint;
					// Doors are told apart by z alone: a z equal to the first door's sets
					// IsBronInOneDoor and faces the second door; any other z faces the first door.
					if (HKScene_LaiTaiSai.heroEnterPoint.z == HKScene_LaiTaiSai.oneDoorBronPoint.z)
					{
						HKScene_LaiTaiSai.IsBronInOneDoor = true;
						
						HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(HKScene_LaiTaiSai.twoDoorBronPoint);
					}
					else
					{
						HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.transform.LookAt(HKScene_LaiTaiSai.oneDoorBronPoint);
					}
				}

				//关闭等待窗口
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.JingJiChang1V1MathWindow, true);
				// 打开进入场景倒计时 窗口info02
				HKSingletonMonoBehaviour<HKUIManager>.GetInstance().OpenWindow(HKUIDefine.WindowType.LeiTaiSaiFunBenWindow, false);
				// The hero is revived and HP set to hp_max before enterZhanChang, so it enters the
				// fight alive at full health.
				if (HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.IsDead())
				{
					HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpriteRevive();
            		HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.hp_max;
				}

				HKRequestManager.getInstance().enterZhanChang();
			}
		});
	}
}
