/*
 * Plain data holders for the guild screens: application list rows, member detail and management
 * rows, log entries, hall upgrade info and mercenary donation rows. Each class only carries public
 * fields for other code to fill and read. The only logic is two field initializers.
 */
using System;
using System.Collections.Generic;
public class GuildApplicationItemModel
{
    public int ranking;//排名
    public int id;         
    public int icon;       
    public string name;    
    public int grade;  
	public string managerName;
	public int managerOccupation;
	public int managerLevel;
	public int currNum;//现有人数
	public int maxNum;//工会成员最大值
	public int joinType;//验证类型 0 不需验证 1 需验证
    public int joinGradeLimit;
	public bool isApplication;//是否申请
	public string btnText;
}

public class GuildDeatilItemModel
{
     public int id;
     public int vipGrade;
     public int gongxian;          
     public int job;               
     public int place;	           
     public string MemberName;   
     public int grade;
     public int fightNum;        
     public int juewei;
}


public class GuildLogItemModel
{
	public int id;
	public string logDate;
	public string logTime;
	public List<string> logparam;
	/// <summary>
	/// Table row paired with this entry; logparam holds the string values kept alongside it.
	/// </summary>
	public Table_GuildLogModel guildLogModel;
}

public class GuildHallItemModel
{
	public int typeId;
	public int grade;
	public List<string> currGradeStr;
	public List<string> nextGradeStr;
	/// <summary>
	/// The next-level strings and upgrade fields are kept next to this flag.
	/// </summary>
	public bool nextGradeIsMaxGrade;
	public string upGradeExp;
	public bool isCanUpGrade;
	public string tipsForNoUpGrade;
}

public class GuildManageItemModel
{
	public int id;
	public int vipGrade;
	public bool isOnline;
	public int gongxian;          
	public int job;               
	public int place;	           
	public string MemberName;   
	public int grade;
	public int fightNum;        
	public int jueweiLevel;
	public DateTime applyTime;
	/// <summary>
	/// Starts at 0 unless the code that builds the row assigns it.
	/// </summary>
	public int placePlus = 0;//职位权重 因为GM和群主会有同样权重情况
    public int rewardAllNum; //累计打赏金额
}

public class GuildMercenDonationItemModel
{
	public int id;
	public int roleId;
	public int job;
	public int place;
	public string MemberName;
	public int grade;
	public int guildPlace;
	public int mercenHunId;
	public int donationNum;
	public string donationName;
	public int lastTime;
	/// <summary>
	/// Starts at 1 rather than 0, so a row that never has it set still carries a non-zero
	/// requirement.
	/// </summary>
	public int needNum = 1;
}
