/*
 * Moves an obstacle object along a chain of waypoints once the player enters this object's
 * trigger. Update does nothing until that trigger sets the start flag, and it stops again once a
 * hit flag is set. After a 0.1 s start-up delay it advances to the next waypoint on arrival.
 * ResetGameObject puts the obstacle back at its recorded local start and rearms it, and it runs on
 * Awake, OnEnable and level load.
 */
using UnityEngine;
using System.Collections;

public class MovingObstacle: MonoBehaviour
{

	/// <summary>
	/// Stays zero until Start records it; ResetGameObject treats a value near zero as not yet
	/// recorded.
	/// </summary>
	private Vector3 _ObjStartPos = Vector3.zero;


		public Transform[] waypoints;
		
		public GameObject _ObstacleObject;
		public float	waypointRadius = 1;
		public float	speed 		   = 2.0f;
		public bool		loop = false;
		
		private Vector3 currentHeading;
		private Vector3 targetHeading;
		
		private int targetwaypoint;
		
		private Transform _transform;
	
		bool isstart;


		bool  m_bISHitWithPlayer,m_bIsStartMovement;
	
	void Start(){
			StartCoroutine(wait());
		_transform = _ObstacleObject.transform;

		_ObjStartPos = _transform.localPosition;

		targetwaypoint = 0;
		isstart = false;

		m_bIsStartMovement=false;
	}
		
		
		void Update(){

		if(!m_bIsStartMovement || m_bISHitWithPlayer)
			return;
		// isstart gates only the advance step; if triggered within the first 0.1 s, the obstacle
		// just heads for waypoint 0. Each frame moves at most speed times deltaTime, about 0.033
		// units at speed 2 and 60 fps.
		if(isstart)
			if(Vector3.Distance(_transform.position , waypoints[targetwaypoint].position) <= waypointRadius){
				targetwaypoint ++;
				// Past the last waypoint the index wraps to 0; without loop the component disables
				// itself, otherwise it heads back to the first waypoint.
				if(targetwaypoint >= waypoints.Length)
				{
					targetwaypoint = 0;
					if( loop == false ){ 
						this.enabled = false;
					}
				}		
		}
		_transform.position = Vector3.MoveTowards(_transform.position, waypoints[targetwaypoint].position, Time.deltaTime * speed);
	}
		
		
		/// <summary>
		/// Draws a translucent sphere of waypointRadius at each waypoint and lines between
		/// neighbours; no line closes the loop from last to first.
		/// </summary>
		public void OnDrawGizmos (){
				
				if(waypoints == null){ return; }
				
				for(int i = 0; i < waypoints.Length; i ++){
						Gizmos.color = new Color(0.9f, 0.0f, 0.0f, 0.3f);
						Gizmos.DrawSphere(waypoints[i].position , waypointRadius);			
						Gizmos.color = Color.red;
						
						Vector3 _wayPoint = waypoints[i].position;
						
						if(i > 0){
								Vector3 _prevWayPoint = waypoints[i - 1].position;
								Gizmos.DrawLine(_prevWayPoint, _wayPoint);
						}
				}		
		}


		IEnumerator wait(){
				yield return new WaitForSeconds(0.1f);
				isstart = true;
		}

void OnTriggerEnter(Collider _col)
{
		if(_col.tag=="Player" || _col.name=="AJ") 
		{
			// Only the first entry counts; later entries are ignored while the start flag stays
			// set.
			if(!m_bIsStartMovement)
			{
				Debug.Log("Enable Movement   " + _col.tag);

				m_bIsStartMovement = true;
				m_bISHitWithPlayer = false;
			}
		}
}


	public void OnHittingPlayer()
	{
		m_bISHitWithPlayer = true;
	}

	public void ResetGameObject()
	{
		Debug.Log("Reset Moving Obstaclle" + _ObjStartPos);
		// Awake and OnEnable run before Start has set _transform, so this zero check is what stops
		// those early calls from touching it.
		if(Vector3.Distance(Vector3.zero, _ObjStartPos) < 0.1f)
		{
			return;
		}
		_transform.localPosition = _ObjStartPos;
		targetwaypoint = 0;
		m_bIsStartMovement = false;
		m_bISHitWithPlayer = false;
	}

	/// <summary>
	/// Unlike OnHittingPlayer, this also clears the start flag, so a fresh trigger entry resumes
	/// movement; after OnHittingPlayer the trigger does nothing until ResetGameObject runs.
	/// </summary>
	public void StopMovingObstacle()
	{
		 m_bIsStartMovement=false;
		 m_bISHitWithPlayer=true;
	}

	void Awake()
	{
		ResetGameObject();
	}

	void OnLevelWasLoaded()
	{
		ResetGameObject();
	}


	void OnEnable()
	{
		ResetGameObject();
	}

}
