/*
 * Keeps one NavMeshAgent per object, found or added in Awake and given fixed radius, speed,
 * avoidance and braking values before it is switched off. Path queries turn the agent on just long
 * enough for CalculatePath. GetPathPoint always leaves it off afterwards, while HasPath and
 * GetPathPositions restore whatever state it had. NavigateToTargetPosition uses HasPath as a gate,
 * then enables the agent and sets the destination; an unreachable target instead fires
 * m_endNavigate and clears it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;



/// <summary>
/// Wraps a NavMeshAgent that stays disabled except while computing a path or navigating.
/// </summary>
public class HKNavMeshAgentOfSprite : MonoBehaviour
{
	/* 寻路控制组件 */

	public GameObject m_gameObject;

	public NavMeshAgent m_navMeshAgent;
	private bool m_navigating = false;
	public delegate bool EndNavigate();
	/// <summary>
	/// Invoked and then cleared when NavigateToTargetPosition cannot reach its target, so one
	/// assignment fires at most once from that path.
	/// </summary>
	public EndNavigate m_endNavigate;
	public LineRenderer m_lineRenderer;

	public delegate Vector3[] GetPathPosition ();
	public GetPathPosition m_getPaths;



	public float speed {
		get {
			return this.m_navMeshAgent.speed;
		}
		set {
			this.m_navMeshAgent.speed = value;
		}
	}

	public float acceleration {
		get {
			return this.m_navMeshAgent.acceleration;
		}

		set {
			this.m_navMeshAgent.acceleration = value;
		}
	}

	public float angularSpeed {
		get {
			return this.m_navMeshAgent.angularSpeed;
		}
		set {
			this.m_navMeshAgent.angularSpeed = value;
		}
	}



	void Awake ()
	{
		m_gameObject = this.gameObject;
		AddNavMeshAgent ();
	}

	void AddNavMeshAgent ()
	{
		// An existing agent is switched on first; either way the settings below are reapplied and
		// the agent ends disabled.
		if (this.m_navMeshAgent != null) {
			this.m_navMeshAgent.enabled = true;
		} else {
			m_navMeshAgent = this.gameObject.GetComponent<NavMeshAgent> ();
			if (null == m_navMeshAgent) {
				m_navMeshAgent = m_gameObject.AddComponent<NavMeshAgent> ();
			}
		}



		this.m_navMeshAgent.radius = 0.5f;
		this.m_navMeshAgent.speed = 8f;
		this.m_navMeshAgent.acceleration = 8f;
		this.m_navMeshAgent.angularSpeed = 720f;
		this.m_navMeshAgent.stoppingDistance = 0f;
		this.m_navMeshAgent.autoTraverseOffMeshLink = true;
		this.m_navMeshAgent.autoBraking = true;
		this.m_navMeshAgent.autoRepath = true;
		this.m_navMeshAgent.height = 2f;
		this.m_navMeshAgent.baseOffset = 0f;
		this.m_navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		this.m_navMeshAgent.avoidancePriority = 50;


		this.m_navMeshAgent.enabled = false;

	}




	/// <summary>
	/// Returns corners only for a PathComplete result; partial or invalid paths give null. A
	/// missing agent is found or added first.
	/// </summary>
	public Vector3[] GetPathPoint (Vector3 _targetPosition)
	{
		if (this.m_navMeshAgent == null) {
			AddNavMeshAgent ();
		}
	

		this.m_navMeshAgent.enabled = true;

		Vector3[] _pathCorners = null;

		NavMeshPath path = new NavMeshPath ();



		m_navMeshAgent.CalculatePath (_targetPosition, path);

	
		if (path.status == NavMeshPathStatus.PathComplete) {

			_pathCorners = path.corners;
							
			this.m_navMeshAgent.enabled = false;
			return _pathCorners;
		}

		this.m_navMeshAgent.enabled = false;
		return null;
	}

	/// <summary>
	///判断该目标点是否能到达
	/// </summary>
	public bool HasPath (Vector3 _targetPosition)
	{
		NavMeshPath path = new NavMeshPath ();
		
		// The prior enabled state is kept, so a query made while the agent is enabled does not
		// switch it off.
		bool _wasEnabled = m_navMeshAgent.enabled;
		m_navMeshAgent.enabled = true;
		m_navMeshAgent.CalculatePath (_targetPosition, path);
		m_navMeshAgent.enabled = _wasEnabled;
		if (path.status == NavMeshPathStatus.PathComplete) {
			Vector3[] m_pathCorners = path.corners;
			for (int i = 0; i < m_pathCorners.Length; i++) {


				HKDebug.Log ("点 index = " + i + " " + m_pathCorners [i],"g");
			}

			return true;


		}


		return false;

		
	}

	Vector3 tempVector3 = Vector3.zero;
	public void NavigateToTargetPosition (Vector3 _targetPosition)
	{
		HKDebug.Log ("想要导航到：" + _targetPosition,"g");
		if (m_navMeshAgent.hasPath) {
			HKDebug.Log ("现在没达到的目标点 " + tempVector3,"g");
			HKDebug.Log ("新的目标点 " + _targetPosition,"g");

		}
		
		// HasPath leaves the agent as it was, so it is enabled explicitly here before
		// SetDestination.
		bool _hasPath = HasPath (_targetPosition);
		if (_hasPath) {
			tempVector3 = _targetPosition;
			m_navigating = true;
			m_navMeshAgent.enabled = true;
			m_navMeshAgent.SetDestination (tempVector3);
		} else {

			HKDebug.Log ("没法能够达到 " + _targetPosition,"g");
			// m_navigating is cleared only when a callback is present; without one, the flag keeps
			// its last value.
			if (m_endNavigate != null) {
				m_navigating = false;
				m_endNavigate ( );
				m_endNavigate = null;
			}
		}
	}
	int k = 0;
	void Update ()
	{
		
	}







	/// <summary>
	/// Waits one frame at a time until the agent has a path, then copies its corners into the line
	/// renderer, one vertex per corner.
	/// </summary>
	IEnumerator DrawPathLine() {
		while (!m_navMeshAgent.hasPath)
		{
			yield return 0;
		}
		Vector3[] tempVector3Ary = m_navMeshAgent.path.corners;
		m_lineRenderer.SetVertexCount (tempVector3Ary.Length);
		HKDebug.Log("路径点数量：" + tempVector3Ary.Length + " 时间： " + k * 0.1f,"g");
		for (int i = 0; i < tempVector3Ary.Length; i++) {
			m_lineRenderer.SetPosition (i, tempVector3Ary [i]);
			m_lineRenderer.SetWidth (0.1f, 0.1f);
			m_lineRenderer.useWorldSpace = true;
			m_lineRenderer.SetColors (new Color (78, 194, 255, 255), new Color (78, 194, 255, 255));
		}
	}

	void AddLineRenderer ()
	{
		m_lineRenderer = m_gameObject.AddComponent<LineRenderer> ();
		m_lineRenderer.materials [0] = new Material (Shader.Find ("Diffuse"));
		m_lineRenderer.materials [0].color = new Color (255, 0, 255);
	}


	/// <summary>
	/// Unlike GetPathPoint, a complete path with zero corners also returns null, and the agent's
	/// prior enabled state is restored rather than forced off.
	/// </summary>
	public Vector3[] GetPathPositions (Vector3 _targetPosition)
	{
		NavMeshPath path = new NavMeshPath ();
		bool _wasEnabled = m_navMeshAgent.enabled;
		m_navMeshAgent.enabled = true;
		m_navMeshAgent.CalculatePath (_targetPosition, path);
		m_navMeshAgent.enabled = _wasEnabled;
		
		if (path.status == NavMeshPathStatus.PathComplete) {
			Vector3[] m_pathCorners = path.corners;
			if(m_pathCorners.Length > 0)
			{
				HKDebug.Log("GetPathPositions路径点数量：" + m_pathCorners.Length,"g");
				
				return m_pathCorners;
			}
			
			
		}
		HKDebug.Log("没找到","g");
		return null;
	}
}
