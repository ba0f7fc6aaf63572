/*
 * The base condition returns false by default. The level-requirement subclass also always returns
 * false, and the finish-quest subclass always returns true; neither reads _num.
 */
using UnityEngine;
/// <summary>
/// 任务条件检查
/// </summary>
public class HKTaskCondition {


	public virtual bool CanAccept(int _num)
	{
		return false;
	}

}


public class HKCondition_LevelRequirement:HKTaskCondition
{

	public override bool CanAccept (int _num)
	{
	
		return false;
	}
}

public class HKCondition_FinishQuest:HKTaskCondition
{
	public override bool CanAccept (int _num)
	{
	    return true;	
	}
}
