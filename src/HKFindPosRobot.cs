using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 这个机器人会在指定范围内找到指定数量的随机点
/// 系统会使目标的初始坐标点可用为前提
/// </summary>
public class HKFindPosRobot : MonoBehaviour {

	#region Fields

	/// <summary>
	/// 回调函数，会将结果坐标点返回给目标方法
	/// </summary>
	private System.Action<List<Vector3>> action;

	/// <summary>
	/// 原坐标点，也是圆心
	/// </summary>
	private Vector3 soucePos;

	/// <summary>
	/// 搜索坐标半径
	/// </summary>
	private float Range;

	/// <summary>
	/// 坐标点之间的最小间距
	/// </summary>
	private float Span;

	/// <summary>
	/// 需要找到的最小点数量
	/// </summary>
	private int Num;

	/// <summary>
	/// 机器人是否工作
	/// </summary>
	private bool isWorking = false;

	/// <summary>
	/// 自身的cc。不需要设置，只需要token既可
	/// </summary>
	private CharacterController character;

	/// <summary>
	/// 当前时间
	/// </summary>
	private float InitTime;

	/// <summary>
	/// 相信信息。取名懒了，起的名字很不搭.这里指一段looking时间
	/// </summary>
	private float LookStartTime;

	/// <summary>
	/// 正在looking
	/// </summary>
	private bool isLooking;

	/// <summary>
	/// 结果坐标点集合
	/// </summary>
	private List<Vector3> PosList = new List<Vector3>(); 

	#endregion
	
	#region Methods

	/// <summary>
	/// 初始化找点机器人并开始工作。
	/// </summary>
	/// <param name="_soucePos">原坐标点，也是圆心</param>
	/// <param name="_range">搜索坐标半径</param>
	/// <param name="_span">坐标点之间的最小间距</param>
	/// <param name="_num">需要找到的最小点数量</param>
	public void Init(Vector3 _soucePos, float _range, float _span,int _num,System.Action<List<Vector3>> _action){
		// With no callback the robot destroys itself at once, so the result is never delivered.
		if(_action==null){
			HKDebug.Error("没有目标机器人无法工作,自爆系统启动");
			Destroy(this.gameObject);
			return;
		}

		this.action = _action;
		this.soucePos = _soucePos;
		this.Range = _range;
		this.Span = _span;
		this.Num = _num;

		isWorking = true;

		//添加cc组件
		character = base.gameObject.AddComponent<CharacterController>();
		//初始化cc组件
		character.height = 1.0f;
		character.center = new Vector3(0, 1, 0);
		character.radius = 0.5f;
		// A slope limit of 0 together with the layer set below drives how the probe moves over
		// ground.
		character.slopeLimit = 0f;
		//添加刚体
		Rigidbody rigi = this.gameObject.AddComponent<Rigidbody>();
		//随机旋转机器人
		this.gameObject.transform.Rotate(new Vector3(0,1,0),Random.Range(0,1.0f) * 360f);
		//设置机器人的机器人层为HKHeroLayer，这样机器人就可以获取到地图地表坐标点了
		this.gameObject.layer = (LayerMask.NameToLayer("HKHeroLayer"));
		//获取当前时间（初始化时间）
		InitTime = Time.time;

        TTTTTTT.CheckTime = "开始找点";
		HKDebug.Log(string.Concat("找点机器人开始工作,需要找到",Num,"个坐标点.原坐标：",_soucePos));
	}

    /// <summary>
    /// 自定义容器高度
    /// </summary>
    /// <param name="_soucePos"></param>
    /// <param name="_range"></param>
    /// <param name="_span"></param>
    /// <param name="_num"></param>
    /// <param name="_charactorHeight"></param>
    /// <param name="_action"></param>
    public void Init(Vector3 _soucePos, float _range, float _span, int _num, float _charactorHeight, System.Action<List<Vector3>> _action){
        Init( _soucePos,   _range,   _span,   _num,   _action);
        character = base.gameObject.GetComponent<CharacterController>();
      
        // This parameter sets the controller height.
        character.height = _charactorHeight;
    }


	// Update is called once per frame
	void Update () {
		//如果不工作，就不做任何行为
		if(!isWorking)
			return;
		
		//如果正在探测，就进行探测行为
		if(isLooking){
			// Runs up to Range*2 probe steps per frame. Example: Range 10 allows 20 steps.
			for (int i = 0; i < this.Range * 2; i ++ ){

				//如果一次探测行为会同帧结束,就查看是否无行为
				if (!isLooking)
					break;

				LookBehavie();
			}
			return;
		}
			
		//找到坐标点，自毁，回调结果
		if(PosList.Count == Num){
			action(PosList);
			HKDebug.Log("找点机器人工作任务完成,总共用时:" + (Time.time - InitTime) + ".欢迎下次使用,再见！");
			Destroy(this.gameObject);
		}
		//进入死亡倒计时,去使用合群算法寻找坐标，自毁
		else if(Time.time - InitTime > 2.0f){
            //替换算法并不用目标的坐标点
            HKHeroL _hero = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
            List<Vector3> _pointList = HKFindTools.GetPosInRangeBySpriteMove(_hero.HKTransform.position, Range, (Span / 2f), Num);
			action(_pointList);
			Destroy(this.gameObject);
			HKDebug.Log("找点机器人寿命终结，未完成任务。");
		}
		//正常执行任务
		else
		{
			StarLook();
		}
	}

	/// <summary>
	/// 开始一次探测
	/// </summary>
	void StarLook(){
		//修改起始探测坐标
		LookStartTime = Time.time;

		//重置坐标
		base.transform.position = soucePos;

		//重置朝向
		base.gameObject.transform.Rotate(new Vector3(0,1,0),Random.Range(0,1.0f) * 360f);

		//开始探测
		isLooking = true;
	}

	/// <summary>
	/// 一次探测行为
	/// 此行为会跟根据条件来中断也可能不会中断。但要保证一个探测方向仅能产出一个或0个测试结果。
	/// </summary>
	void LookBehavie(){
		//先找到所有点的射线碰撞坐标
		Vector3 _point = base.transform.position;
			
		//判断是否可用
		bool _result = true;

		// A point closer than Span to the source or to any accepted point is rejected.
		if(Vector3.Distance(_point,soucePos) < Span){
			_result = false;
		}
		else{
			foreach(Vector3 _item in PosList){
				if(Vector3.Distance(_point,_item) < Span){
					_result = false;
					break;
				}
			}
		}

		if(_result){
			//检查坐标点射线是否可以碰撞地表
			Vector3 _tempPoint = _point;
			_tempPoint.y += 1;

			RaycastHit _hit;
			// Casts down 2 units from 1 unit above the point, against the HKMeshGround layer only.
			// The hit is lifted by 0.1 so the point sits just above the surface.
			if(!Physics.Raycast(_tempPoint,Vector3.down, out _hit, 2f,(1<<LayerMask.NameToLayer("HKMeshGround")))){
				_result = false;
			}
			else{
				_point = _hit.point;
				_point.y+=0.1f;
			}
		}

		if(_result){
			PosList.Add(new Vector3(_point.x,_point.y,_point.z));
			isLooking = false;
			return;
		}
		//如果探测时间过长
		else if(Time.time - LookStartTime > (Range / Speed)){
			isLooking = false;
			return;
		}
		//如果坐标偏移过远
		else if(Vector3.Distance(base.transform.position,soucePos) > (Range / 2f)){
			isLooking = false;
			return;
		}
		//探测方法
		else
		{
			//使用cc组件。重力对齐控制在cc组件上时
			character.Move(base.transform.forward * (Span / Speed) * Speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// 寻点机器人的速度
	/// </summary>
	private float Speed = 8f;
	#endregion

}
