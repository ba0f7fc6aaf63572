/*
 * Makes a scene robot wander. Whenever it is not running and its wait has passed, it picks a
 * random destination from a position list shared by all robots and queues a move command on its
 * HKPlayerMainCityMoveCmdList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 机器人类   主城机器人随机
/// </summary>
public class HKSceneRobot : HKPlayerL {

	/// <summary>
	/// 时间间隔
	/// </summary>
	public static float IntervalTime = 10.0f;

	/// <summary>
	/// 上次运动的时间
	/// </summary>
	private float lastRunTime = 0;

	public override bool isSceneRobot ()
	{
		return true;
	}

	public override void Update ()
	{
		base.Update ();
		
		// No new destination is picked while running. The wait counts from when the last move was
		// queued: IntervalTime plus a random 0 to 19 seconds.
		if(IsRun())
		{
			return;
		}

		//判断时间
		if (Time.time - lastRunTime > IntervalTime + randomIntervalTime)
		{
			randomMove ();
			lastRunTime = Time.time;
		}
	}

	private System.Random random = new System.Random();

	private static bool isLoadNpcData = false;
	private static List<Vector3> randomPostions;

	/// <summary>
	/// 控制npc移动
	/// </summary>
	public void randomMove()
	{
		// The list is static and filled once for every robot: the position of each main-city NPC,
		// followed by six fixed coordinates.
		if(isLoadNpcData == false)
		{
			randomPostions = new List<Vector3>();
			//加载npc移动坐标
			List<KeyValuePair<int,Table_NpcModel>> npcList = HKSingletonMonoBehaviour<HKNpcDataManager>.GetInstance().GetAllMainCityNpcs().ToList();
			for(int i = 0 ; i < npcList.Count ; i++)
			{
				randomPostions.Add(npcList[i].Value.local_postion);
			}

            //新主城数据
			randomPostions.Add(new Vector3(282.8939f, 103.0218f, 200.3184f));
			randomPostions.Add(new Vector3(288.5389f, 103.0218f, 200.1472f));

			randomPostions.Add(new Vector3(283.0544f, 103.0218f, 206.5562f));
			randomPostions.Add(new Vector3(302.4788f, 100.0123f, 199.8853f));
			randomPostions.Add(new Vector3(283.5522f, 100.3319f, 218.081f));
			randomPostions.Add(new Vector3(309.4526f, 99.98f, 190.0159f));
			isLoadNpcData = true;
		}

		// Two or fewer positions mean no move is made.
		if (randomPostions == null || randomPostions.Count <= 2)
		{
			return;
		}

		//从列表中取出npc当前对象
		int npcDataNum = random.Next(randomPostions.Count);
		//判断是否相等 相等 则取上一个 或者 下一个
		if(npcDataNum == npcDataIndex)
		{
			// A repeat of the previous index is moved to a neighbour, so the robot never targets
			// the same spot twice in a row; e.g. with 8 positions, a repeat of 7 becomes 6 and a
			// repeat of 3 becomes 4.
			if(npcDataNum == 0)
			{
				npcDataNum++;
			}
			else if(npcDataNum == randomPostions.Count - 1)
			{
				npcDataNum--;
			}
			else
			{
				npcDataNum++;
			}
		}

		//判断是否相等  
		npcDataIndex = npcDataNum;
		
		// The move command component must already be on this object; the player is set on each
		// call, the controller only when it is missing.
		HKPlayerMainCityMoveCmdList movecmdList = this.gameObject.GetComponent<HKPlayerMainCityMoveCmdList>();

		movecmdList.player = this;
		if(movecmdList.characterController == null)
		{
			movecmdList.characterController = this.gameObject.GetComponent<CharacterController>();
		}

		MainCityMoveHandler mainCityMoveHandler = new MainCityMoveHandler();
		mainCityMoveHandler.toPotion = randomPostions[npcDataNum];
		mainCityMoveHandler.walkSpeed = Data.move_speed;

		movecmdList.addCmd(mainCityMoveHandler);
		
		// Next(20) returns 0 to 19, so with the default IntervalTime the next wait is 10 to 29
		// seconds.
		randomIntervalTime = random.Next(20);

	}

	/// <summary>
	/// 保存当前npcdata
	/// </summary>
	private int npcDataIndex;

	private float randomIntervalTime;
}
