/*
 * Flies one air group as a state machine: Awake gathers up to 20 child models and lays out their
 * formation slots, Start and calRotate turn the speed into turn rates, and Update moves the root
 * transform each frame according to the integer state. Callers switch behaviour through
 * ChangeState, which resets per-phase flags, or through SetAirInfo, which places the group and
 * picks its targets in one call. Most movement states go through FlyToPos, which moves along the
 * current yaw, turns toward a point at a capped rate and lets climbhill pitch the group against
 * terrain and the cruise Height. Attack states rely on calAutoRange having filled attackZone,
 * adjustAttackZone and AttackAng before ChangeState to ATTACKING turns them into a fixed run.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class ECComponentPlane : MonoBehaviour {
		public ECComponentPlayer Player;
		public ECComponentPlayer Enemy;
		public ECComponentPlayer Escort_ship;
		public ECComponentPlane AirTarget;
		public ECComponentPlane Escort_plane;
		private List<GameObject> planeList = new List<GameObject>();
		public Transform mTrans;
		/// <summary>
		/// Type selects the attack behaviour: 1 chases AirTarget in ATTACK and does nothing in
		/// GOATTACKPOINT, while 2 gets its attack zones recomputed by calAutoRange.
		/// </summary>
		public int Type;
		public float SpeedMax;
		public int id;
		//FlyTO		
		public Vector3 attackZone = Vector3.zero;
		/// <summary>
		/// SetAirInfo replaces this default for FLY_TO_POS and AROUND, always with y of 0, so the
		/// arrival tests compare it with a flattened position.
		/// </summary>
		public Vector3 Destination = new Vector3(0f,-1f,0f);//the destination 
		//EscortCircle
		public float Radius; //the radius of the plane cicles
		public float TurnRadius;//the radius of plane that is turning 
		//AroundPlane
		public Vector3 adjustAttackZone = Vector3.zero;
		//AroundShip
		public float Height;	
		/// <summary>
		/// Speed is the cruise speed; SpeedNow is what movement actually uses, equal to mSpeed
		/// times reduce_factor except in LANDING, where ChangeState sets it from distance.
		/// </summary>
		public float Speed;	//飞行速度
		private float SpeedNow;
		/// <summary>
		/// Base speed: Speed at start and SpeedMax after changespeed.
		/// </summary>
		private float mSpeed;
		/// <summary>
		/// Degrees per second for the AROUND orbit; CircleShipRotate is the same for AROUND_SHIP,
		/// and calRotate derives both.
		/// </summary>
		private float CircleRotate;
		/// <summary>
		/// Degrees per second that FlyToPos and flyToPatrolCircle may turn, giving a turn of
		/// TurnRadius at SpeedNow.
		/// </summary>
		public float Rotate; // rotate 
		public float aroundshipRadius;
		private float CircleShipRotate;
		public Vector3 EscortPos = Vector3.zero;
		public Vector3 AttackPoint = Vector3.zero;
		/// <summary>
		/// Lead offset along the enemy's heading, written by calAutoRange.
		/// </summary>
		public Vector3 EnemyDir = Vector3.zero;
		/// <summary>
		/// Route points are kept at cruise Height; ChangeState empties the list for every state
		/// except FLY_TO_POS.
		/// </summary>
		public List<Vector3> mRoadPoints = new List<Vector3>();
		public bool mUnderHit;
		public bool isSelected;
		/// <summary>
		/// Formation slot of each child model, in the same order as planeList, filled once in
		/// Awake.
		/// </summary>
		public List<Vector3> modelPos = new List<Vector3>();
		public int mPlaneNum;
		public float mPlaneInterval;
		public float mTorpedoAngle;
		public float aTorpedoAngle;
		public float aPlaneInterval;
		//飞机必须进入该范围内才能攻击（机炮或鱼雷）
		public float debuffAngle;
		public float mTorpedoDist;
		public float mTorpedoSpeed;
		/// <summary>
		/// Per-second displacement of a straight attack run, set in ChangeState(ATTACKING).
		/// </summary>
		private Vector3 mAttDir = Vector3.zero;
		/// <summary>
		/// Duration in seconds of the attack run, mAttackPreDist / SpeedMax.
		/// </summary>
		private float mPreTime;
		/// <summary>
		/// Approach phase flags: _bReachAttackZone and _bReadyToAttack serve ATTACK and
		/// GOATTACKPOINT, _bReachCircleZone and _bCircling serve AROUND and AROUND_SHIP.
		/// </summary>
		private bool _bReachAttackZone;
		private bool _bReachCircleZone;
		private bool _bCircling;
		public int AttackRange;
		public float mAutoRange;
		public float mAttackPreDist;
		/// <summary>
		/// Set once FLY_TO_POS is within 0.3 of Destination; cleared whenever FLY_TO_POS is
		/// entered.
		/// </summary>
		private bool _bArriveDest;
		private bool _bReadyToAttack;
		public bool UpTorpedoAngle;//鱼雷投掷角度是否增大
		public float AttackAng;
		/// <summary>
		/// Distance behind the player used for LandPos in BACK, set to 20 in Awake.
		/// </summary>
		private int LandDist;
		public Vector3 LandPos;
		/// <summary>
		/// Yaw change per second during ATTACKING.
		/// </summary>
		private float mAttAng;
        public bool mAutoFireTorpedo = true;
		/// <summary>
		/// When set, ATTACKING follows the curved situkaLine dive instead of a straight line; the
		/// situka_ fields below hold its start, end, control point and real start time.
		/// </summary>
		public bool m_bSituka;
		public float AlarmDist;
		private Vector3 situka_start;
		private Vector3 situka_end;
		private Vector3 situka_center;
		private float situka_startTime;
		
			/// <summary>
			/// Current PlaneState stored as an int; Update switches on it.
			/// </summary>
			public int state = (int)PlaneState.PREPAIR_TO_LAUNCH;	
		/// <summary>
		/// 1 normally, 0.8 while SetUnderAttack(true) is in effect.
		/// </summary>
		private float reduce_factor = 1.0f;
		public bool visible;
		public enum PlaneState
		{
			INVALID,
				STATE_START,
				PREPAIR_TO_LAUNCH,
				STATE_READY,
				TAKINGOFF,
				STATE_TAKEOFFSUCCESS,
				FLY_TO_POS,
				AROUND,
				GO_AROUNDSHIP,
				AROUND_SHIP,
				AROUND_PLANE,
				ESCORT_GOATTACK,
				ESCORT_ATTACKPLANES,
				ESCORT_ENGAGE,
				ATTACK,
				GOATTACKPOINT,
				ATTACKING,
				ATTACKPLANES,
				ENGAGEWITHFIGHTER,
				STATE_IDLE,
				BACK,
				STATE_BACK_SURFACE,
                STATE_WAITLANDING,
				LANDING,
				PLANEDEAD
								
		}

		/// <summary>
		/// SetAirInfo also calls this when ammo is true, so it resets mSpeed to cruise Speed but
		/// keeps reduce_factor. mPreTime uses SpeedMax because attack runs are flown after
		/// changespeed.
		/// </summary>
		void  Start ()
		{		
				mSpeed = Speed;
			mPreTime = mAttackPreDist / SpeedMax;
			SpeedNow = mSpeed * reduce_factor;
				calRotate ();
		}

		/// <summary>
		/// Looks up PlaneModel1 to PlaneModel20 anywhere under this object; missing numbers are
		/// skipped, so list order follows the numbers found. Up to six models stand in one column
		/// along local z, spaced 0.5 and centred, e.g. three at z -0.5, 0, 0.5; more are split into
		/// two columns at x 0.25 and -0.25, the first holding num/2.
		/// </summary>
		void  Awake ()
		{
				LandDist = 20;
				for (int i=1; i < 21; i++) {//最大飞机数量20
						string planeName =string.Format ("PlaneModel{0:G}", i);
						GameObject child = ECUnityHelper.FindChildRecursively (this.gameObject, planeName);
						if (child) {
								GameObject C = child.gameObject;
								planeList.Add (C);
						}
				}
				int num = planeList.Count;
				if (num <= 6) {
						for (int i=0; i < planeList.Count; i++) {				
								Vector3 pos = new Vector3 (0f, 0f, 0.5f * i - (num - 1) * 0.25f);
								modelPos.Add (pos);			
						}
				} else {
						// E.g. seven models: n is 3 at z -0.5, 0, 0.5 and m is 4 at -0.75, -0.25,
						// 0.25, 0.75.
						int n = num / 2;
						int m = num - n;
						for (int i=0; i< planeList.Count; i++) {
								Vector3 pos;
								if (i < n) {
										pos = new Vector3 (0.25f, 0f, 0.5f * i - (n - 1) * 0.25f);	
								} else {
										pos = new Vector3 (-0.25f, 0f, 0.5f * (i - n) - (m - 1) * 0.25f);	
								}
								modelPos.Add (pos);
						}
				}
		}

		/// <summary>
		/// Angular speed on a circle of radius R at speed v is v/R radians, or 180v/(πR) degrees,
		/// per second; e.g. SpeedNow 10 and TurnRadius 5 give about 114.6. Must be rerun whenever
		/// SpeedNow changes so the turn radii stay fixed.
		/// </summary>
		void  calRotate ()
		{
			Rotate = 180f * SpeedNow / (TurnRadius * 3.1415927f); 
			CircleRotate = 180f * SpeedNow / (Radius * 3.1415927f);
			CircleShipRotate = 180f * SpeedNow / (aroundshipRadius * 3.1415927f);
		}

		/// <summary>
		/// Moves each model a fraction t of the way toward the same slot Awake computes; t of 1
		/// snaps them into formation.
		/// </summary>
		void  TweenTo (float t)
		{
				int num = planeList.Count;
				if (num <= 6) {
						for (int i=0; i < planeList.Count; i++) {
								GameObject mp = planeList [i];
								Vector3 l = mp.transform.localPosition;
								Vector3 pos = new Vector3 (0f, 0f, 0.5f * i - (num - 1) * 0.25f);
								mp.transform.localPosition = Vector3.Lerp (l, pos, t);			
						}
				} else {
						int n = num / 2;
						int m = num - n;
						for (int i=0; i< planeList.Count; i++) {
								GameObject mp = planeList [i];
								Vector3 l = mp.transform.localPosition;
								Vector3 pos;
								if (i < n) {
										pos = new Vector3 (0.25f, 0f, 0.5f * i - (n - 1) * 0.25f);	
								} else {
										pos = new Vector3 (-0.25f, 0f, 0.5f * (i - n) - (m - 1) * 0.25f);	
								}
								mp.transform.localPosition = Vector3.Lerp (l, pos, t);
						}
				}
		}

		/// <summary>
		/// Banks every model about local x at 25 degrees per second: mode 0 toward -25, mode 1
		/// toward +25, mode 2 back to level. eulerAngles come back in 0..360, so they are first
		/// mapped to -180..180 for the limits to compare correctly.
		/// </summary>
		void  TurnDirection (int mode, float time)
		{
				int num = planeList.Count;
				for (int i=0; i< planeList.Count; i++) {
						GameObject p = planeList [i];
						Vector3 eu = p.transform.eulerAngles;
						float EX = eu.x;
						if (EX > 180f) {
								EX = EX - 360f;
						}
						if (mode == 1) {		
								if (EX <= 25f) {
										EX = EX + 25f * time;
								} else {
										EX = 25f;			
								}		
						} else if (mode == 0) {
								if (EX >= -25f) {
										EX = EX - 25f * time;
								} else {
										EX = -25f;
								}
						} else if (mode == 2) {			
								if (EX > 0) {
										EX = EX - 25f * time;
										if (EX <= 0) {
												EX = 0;	
										}
								} else {
										EX = EX + 25f * time;
										if (EX >= 0) {
												EX = 0;	
										}
								}
						}
						eu.x = EX;
						p.transform.eulerAngles = eu;

				}
		}
	
/// <summary>
/// Switches to SpeedMax, keeping any hit slowdown, and recomputes turn rates.
/// </summary>
public void changespeed(){
	mSpeed=SpeedMax;
	SpeedNow = mSpeed * reduce_factor;
	calRotate ();
}
		/// <summary>
		/// States with an empty case leave the group where it is, and PLANEDEAD returns at once.
		/// </summary>
		void  Update ()
		{
				float ft = Time.deltaTime;
		
				switch (state) {
				case (int)PlaneState.PLANEDEAD:
						return;									
				case (int)PlaneState.PREPAIR_TO_LAUNCH:				
						// Host-player torpedo planes keep their attack zones current even before
						// launch, so the zones are ready when ATTACK or ATTACKING begins.
						if (Player && Type == 2 && Enemy && Player is ECComponentHostPlayer) {
								calAutoRange ();
						}
																				
								break;
								
				case (int)PlaneState.TAKINGOFF:
						if (Type == 2 && Enemy && Player is ECComponentHostPlayer) {
								calAutoRange ();
						}
			
								break;
				case (int)PlaneState.STATE_TAKEOFFSUCCESS:
			
								break;
								
				// AROUND has three phases: fly straight until at least Radius-5 from Destination,
				// turn at a fixed 60 degrees per second until the heading is tangent, then orbit
				// on the exact radius.
				case (int)PlaneState.AROUND:
						if (!_bReachCircleZone) {
								isArrvingCircleZone (Destination, Radius);
								Vector3 pos = base.transform.position;
								float y = base.transform.eulerAngles.y;
								// Forward for yaw y is (cos y, 0, -sin y), the local +x axis; the
								// z angle adds a climb of 2·sin z per second, e.g. about 1.41 at
								// 45 degrees.
								Vector3 f = new Vector3 (Mathf.Cos (y / 57.29578f), 0, -Mathf.Sin (y / 57.29578f));			
								pos = pos + f * SpeedNow * ft;
								float z = base.transform.eulerAngles.z;
								Vector3 f2 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
								pos = pos + f2 * 2 * ft;
								Vector3 angle = base.transform.eulerAngles;
								angle = climbhill (pos, angle, ft);
								base.transform.eulerAngles = angle;
								base.transform.position = pos;
						} else if (!_bCircling) {
								circleAround (Destination);
								Vector3 angle = base.transform.eulerAngles;
								angle.y = angle.y + ft * 60f;
								float y = angle.y;
								Vector3 f3 = new Vector3 (Mathf.Cos (y / 57.29578f), 0, -Mathf.Sin (y / 57.29578f));			
								Vector3 pos = base.transform.position;
								pos = pos + f3 * SpeedNow * ft;
								float z = base.transform.eulerAngles.z;
								Vector3 f4 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
								pos = pos + f4 * 2 * ft;
								angle = climbhill (pos, angle, ft);
								base.transform.eulerAngles = angle;
								base.transform.position = pos;
						} else {
								//逆时针运动
								Vector3 pos = Destination;
								// Polar angle of the plane around the centre; the new position is
								// placed at that angle minus CircleRotate·ft, exactly Radius away,
								// e.g. 30 degrees with CircleRotate 20 and ft 0.1 gives 28. Yaw
								// becomes 90 minus the old angle plus that step.
								Vector3 dis = base.transform.position - pos;
								float angX = Mathf.Atan2 (dis.z, dis.x) * 180f / 3.1415927f;
				
								float r = angX - 90;
								float rz = r - CircleRotate * ft;
								Vector3 lPos = base.transform.localEulerAngles;
								lPos.y = -rz;
								base.transform.localEulerAngles = lPos;
								rz = 90 - rz;
								Vector3 f = new Vector3 (-Mathf.Cos (rz / 57.29578f), 0, Mathf.Sin (rz / 57.29578f));			
								pos = pos + Radius * f;
								// Height is kept from the current transform; only the climb offset
								// changes it.
								pos.y = base.transform.position.y;
								float z = base.transform.eulerAngles.z;
								Vector3 f2 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
								pos = pos + f2 * 2 * ft;					
								lPos = climbhill (pos, lPos, ft);
								base.transform.eulerAngles = lPos;				
								base.transform.position = pos;
								
						}
						break;
		
				// Targets the escorted ship, or the stored EscortPos while the ship is hidden.
				case (int)PlaneState.GO_AROUNDSHIP:
			
						if (Escort_ship) {
								Vector3 pos;			
								if (Escort_ship.IsVisible) {
										pos = Escort_ship.transform.position;
								} else {
										pos = EscortPos;	
								}
								FlyToPos (ft, pos);
						}	
								break;
								
				case (int)PlaneState.AROUND_SHIP:
						if(!Escort_ship){
						return;
						}
						Vector3 pod;			
						if (Escort_ship.IsVisible) {
								pod = Escort_ship.transform.position;
						} else {
								pod = EscortPos;	
						}
			
						// Unlike AROUND, the outbound leg steers away from the ship with
						// flyToPatrolCircle instead of flying straight.
						if (!_bReachCircleZone) {
								isArrvingCircleZone (pod, aroundshipRadius);
								flyToPatrolCircle (ft, pod);
						} else if (!_bCircling) {
								circleAround (pod);
								Vector3 angle = base.transform.eulerAngles;
								angle.y = angle.y + ft * 60f;
								float y = angle.y;
								Vector3 f3 = new Vector3 (Mathf.Cos (y / 57.29578f), 0, -Mathf.Sin (y / 57.29578f));			
								Vector3 pos = base.transform.position;
								pos = pos + f3 * SpeedNow * ft;
								float z = base.transform.eulerAngles.z;
								Vector3 f4 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
								pos = pos + f4 * 2 * ft;
								angle = climbhill (pos, angle, ft);
								base.transform.eulerAngles = angle;
								base.transform.position = pos;
						} else {
								//逆时针运动
								Vector3 pos = pod;
								Vector3 dis = base.transform.position - pos;
								float angX = Mathf.Atan2 (dis.z, dis.x) * 180f / 3.1415927f;
				
								float r = angX - 90;
								float rz = r - CircleShipRotate * ft;
								Vector3 lPos = base.transform.localEulerAngles;
								lPos.y = -rz;
								base.transform.localEulerAngles = lPos;
								rz = 90 - rz;
								Vector3 f = new Vector3 (-Mathf.Cos (rz / 57.29578f), 0, Mathf.Sin (rz / 57.29578f));			
								pos = pos + aroundshipRadius * f;
								pos.y = base.transform.position.y;
								float z = base.transform.eulerAngles.z;
								Vector3 f2 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
								pos = pos + f2 * 2 * ft;					
								lPos = climbhill (pos, lPos, ft);
								base.transform.eulerAngles = lPos;				
				
								base.transform.position = pos;
						}
						break;
						
				// Follows the escorted plane's current position, or EscortPos when it is not
				// visible.
				case (int)PlaneState.AROUND_PLANE:
						if (Escort_plane) {
								Vector3 pos;			
								if (Escort_plane.visible)
										pos = Escort_plane.transform.position;
								else
										pos = EscortPos;

								pos.y = 0f;
								FlyToPos (ft, pos);
						}
								break;
		
				case (int)PlaneState.ESCORT_GOATTACK:
			
						if (AirTarget) {
								Vector3 pos = AirTarget.transform.position;
								pos.y = 0;
								FlyToPos (ft, pos);
						}	
								break;
		
				case (int)PlaneState.ESCORT_ATTACKPLANES:
			
						if (AirTarget) {
								Vector3 pos = AirTarget.transform.position;
								pos.y = 0;
								FlyToPos (ft, pos);
						}	
								break;
		
				case (int)PlaneState.ESCORT_ENGAGE:
															
								break;
							
				case (int)PlaneState.STATE_WAITLANDING:
						
								break;
				case (int)PlaneState.FLY_TO_POS:
						
						// Before arrival it steers toward Destination; afterwards it drifts along
						// its heading at half speed, with no turning or terrain pitch.
						if (!_bArriveDest) {
								arriveDest ();
								FlyToPos (ft, Destination);
						} else {
								Vector3 f = base.transform.right;
								Vector3 pos = base.transform.position;
								pos = pos + f * SpeedNow * ft / 2;
								base.transform.position = pos;				
						}
												
								break;
								
				// Type 1 chases AirTarget; any other type needs Enemy, and the frame ends at once
				// if the needed target is missing.
				case (int)PlaneState.ATTACK:
						if ((Type == 1) ? (!AirTarget) : (!Enemy))
								return;
			
						if (Type == 1) {
								Vector3 pos = AirTarget.transform.position;
								pos.y = 0;
								FlyToPos (ft, pos);
						} else {
								if (Enemy.IsVisible) {
										// Zones are recomputed each frame because they depend on
										// the enemy's current heading and position.
										if ((Type == 2) && mAutoFireTorpedo) {
												calAutoRange ();
										}
					
										// Two legs: get within TurnRadius of adjustAttackZone,
										// then line up on attackZone, which is 5 units nearer the
										// enemy on the same side.
										if (!_bReachAttackZone) {		
												preAttack (Enemy.transform.localPosition);
												Vector3 zone = adjustAttackZone + Enemy.transform.localPosition;
												FlyToPos (ft, zone);							
										} else {
												Vector3 zone = attackZone + Enemy.transform.localPosition;
												FlyToPos (ft, zone);	
												if (!_bReadyToAttack) {						
														isArrvingAttackRange (Enemy.transform.localPosition);
												}
								
										}
								} else {
										// While the enemy is hidden the group only heads for the
										// outer adjusted zone.
										Vector3 zone = adjustAttackZone + Enemy.transform.localPosition;
										FlyToPos (ft, zone);	
								}
						}
														
								break;
			
				// Same two-leg approach as ATTACK, but around the fixed AttackPoint.
				case (int)PlaneState.GOATTACKPOINT:
						if (Type != 1) {
								if (!_bReachAttackZone) {		
										preAttack (AttackPoint);
										Vector3 zone = adjustAttackZone + AttackPoint;
										FlyToPos (ft, zone);
								} else {
										Vector3 zone = attackZone + AttackPoint;
										FlyToPos (ft, zone);	
										if (!_bReadyToAttack) {						
												isArrvingAttackRange (AttackPoint);
										}																		
								}
						}
								break;
				// Yaw turns at mAttAng per second so it reaches the run heading after mPreTime;
				// the z angle sinks by 2 degrees per second.
				case (int)PlaneState.ATTACKING:
						
							Vector3 eu = base.transform.localEulerAngles;
						eu.y = eu.y + mAttAng * ft;
						eu.z = eu.z - ft * 2;
						base.transform.localEulerAngles = eu;
						if(!m_bSituka){
						
						
							base.transform.position = base.transform.position+mAttDir*ft;
						}
						else{
						// The dive is timed with real time, so Time.timeScale does not affect it;
						// the models rotate about x one way for the first 0.5 s and back the other
						// way for 0.5 s from the run's midpoint.
						float time=Time.realtimeSinceStartup-situka_startTime;
						if(time<0.5f){
						int num = planeList.Count;
				
						for (int i=0; i< planeList.Count; i++) {
								GameObject p = planeList [i];
								Vector3 eu1 = p.transform.eulerAngles;
								eu1.x  = angDist2(eu1.x,0);
								eu1.x = eu1.x + ft*160;
							
								p.transform.eulerAngles = eu1;							
						}	
						}
						else if(time>=mPreTime/2&&time<mPreTime/2+0.5f){
						int num1 = planeList.Count;
				
						for (int i=0; i< planeList.Count; i++) {
								GameObject p = planeList [i];
								Vector3 eu2 = p.transform.eulerAngles;
								eu2.x  = angDist2(eu2.x,0);
								eu2.x = eu2.x - ft*160;
								p.transform.eulerAngles = eu2;							
								}	
						}	
						
						// t is elapsed/mPreTime and is not clamped, so past t of 1 the group keeps
						// following the curve beyond its end until the state changes.
						base.transform.position = situkaLine((Time.realtimeSinceStartup-situka_startTime)/mPreTime, situka_start, situka_end, situka_center);
						}
								break;
				
				// LandPos is recomputed each frame while the player is visible; otherwise the last
				// value, from here or SetAirInfo, is kept.
				case (int)PlaneState.BACK:
						if (!Player)
								return;
			
						if (Player.IsVisible) {
								Vector3 destpos = Player.transform.position;
								// Using 180 - yaw gives (-cos y, 0, sin y)·20, i.e. 20 units
								// opposite the (cos y, 0, -sin y) forward used in this class.
								float playerAngle_Y = 180f - Player.transform.localEulerAngles.y;
								float dx = Mathf.Cos (playerAngle_Y / 57.29578f) * LandDist;
								float dz = Mathf.Sin (playerAngle_Y / 57.29578f) * LandDist;
								Vector3 d = new Vector3 (dx, 0f, dz);
								LandPos = destpos + d;
					
						}
			
						FlyToPos (ft, LandPos);

								break;
				
				// Heads for the player at the speed ChangeState chose for a landing of about ten
				// seconds.
				case (int)PlaneState.LANDING:
						if (Player) {
								Vector3 pos = Player.transform.position;
								FlyToPos (ft, pos);
						}
						break;
				case (int)PlaneState.ATTACKPLANES:
						if (AirTarget) {
									Vector3 pos = AirTarget.transform.position;				
								pos.y = 0;
								FlyToPos (ft, pos);
						}	
								break;
				case (int)PlaneState.ENGAGEWITHFIGHTER:				
								break;
				case (int)PlaneState.STATE_IDLE:				
								break;
			
				}
		}		

		/// <summary>
		/// Adjusts only pitch, the z angle: under 2 above terrain it climbs at 30/s up to 45; above
		/// Height+1.5 it dives at 20/s down to -30 while more than 3 above terrain; between Height
		/// and Height+1.5 it settles toward -10; below Height it rises at 40/s up to level.
		/// </summary>
		Vector3 climbhill (Vector3 pos, Vector3 angle, float t)
		{
				Vector3 a = angle;
				// Terrain height is taken at the position about to be set, not the current one.
				float height = GamePhisics.exp_WSPhysicsGetHillHeight (pos.x, pos.z);
				if (pos.y - height < 2) {				
						if (a.z > 180) {
								a.z = a.z - 360;
						}	
						a.z = a.z + 30 * t;
						if (a.z > 45)
								a.z = 45;			
				} else if (pos.y > Height + 1.5) {
						if (a.z > 180) {
								a.z = a.z - 360;
						}		
						if (pos.y - height > 3) {
								a.z = a.z - 20 * t;
								if (a.z < -30)
										a.z = -30;
						}
				} else if (pos.y > Height) {
						if (a.z > 180) {
								a.z = a.z - 360;
						}		
						if (a.z > -10) {
								a.z = a.z - 30 * t;
						} else if (a.z <= 10) {
								a.z = a.z + 20 * t;
								if (a.z > -10)
										a.z = -10;
						}			
				} else {
						a.z = a.z + t * 40;
			
						if (a.z > 0)
								a.z = 0;
				}
				return a;
		}
		
		/// <summary>
		/// With k = enemy speed / torpedo speed, P = mAttackPreDist and R = mAutoRange, it solves
		/// (P+A)² + (kA)² = R² for A, so each candidate zone lies R from the enemy: P+A out to one
		/// side and B = kA ahead. E.g. P 10, R 12, k 0.5 give A ≈ 1.96 and B ≈ 0.98, and
		/// sqrt(11.96² + 0.98²) = 12.
		/// </summary>
		void  calAutoRange ()
		{	
				float OB = Mathf.Sqrt (mAttackPreDist * mAttackPreDist - (1 + Enemy.speed / mTorpedoSpeed * (Enemy.speed / mTorpedoSpeed)) * (mAttackPreDist * mAttackPreDist - mAutoRange * mAutoRange));
				float A = (OB - mAttackPreDist) / (1 + Enemy.speed / mTorpedoSpeed * (Enemy.speed / mTorpedoSpeed));
				float B = A * (Enemy.speed / mTorpedoSpeed);
				EnemyDir = new Vector3 (Mathf.Cos (Enemy.transform.localEulerAngles.y / 57.29578f) * B, 0, -Mathf.Sin (Enemy.transform.localEulerAngles.y / 57.29578f) * B);
				Vector3 zoneOne = new Vector3 (Mathf.Cos ((Enemy.transform.localEulerAngles.y + 90f) / 57.29578f) * (A + mAttackPreDist), 0, -Mathf.Sin ((Enemy.transform.localEulerAngles.y + 90f) / 57.29578f) * (A + mAttackPreDist));
				Vector3 zoneTwo = new Vector3 (Mathf.Cos ((Enemy.transform.localEulerAngles.y - 90f) / 57.29578f) * (A + mAttackPreDist), 0, -Mathf.Sin ((Enemy.transform.localEulerAngles.y - 90f) / 57.29578f) * (A + mAttackPreDist));
				// Compares both sides with the plane's offset from the enemy and keeps the nearer
				// one.
				Vector3 one = transform.position - (Enemy.transform.position) - EnemyDir - zoneOne;
				float onedist = one.magnitude;
				float twodist = (transform.position - (Enemy.transform.position) - EnemyDir - zoneTwo).magnitude;
		
				if (onedist > twodist) {
						attackZone = zoneTwo + EnemyDir;		
						adjustAttackZone = new Vector3 (Mathf.Cos ((Enemy.transform.localEulerAngles.y - 90f) / 57.29578f) * (A + mAttackPreDist + 5), 0, -Mathf.Sin ((Enemy.transform.localEulerAngles.y - 90f) / 57.29578f) * (A + mAttackPreDist + 5)) + EnemyDir;		
						UpTorpedoAngle = false;
						// AttackAng differs by 180 between the two sides; ChangeState(ATTACKING)
						// aims the run along it.
						AttackAng = 90f - Enemy.transform.localEulerAngles.y;
				} else {		
						attackZone = zoneOne + EnemyDir;
						adjustAttackZone = new Vector3 (Mathf.Cos ((Enemy.transform.localEulerAngles.y + 90f) / 57.29578f) * (A + mAttackPreDist + 5), 0, -Mathf.Sin ((Enemy.transform.localEulerAngles.y + 90f) / 57.29578f) * (A + mAttackPreDist + 5)) + EnemyDir;
						UpTorpedoAngle = true;
						AttackAng = -90 - Enemy.transform.localEulerAngles.y;
				}
		}
		/// <summary>
		/// Marks the first attack leg done once the flattened position is within TurnRadius of the
		/// adjusted zone.
		/// </summary>
		void  preAttack (Vector3 p)
		{												
				Vector3 pos = transform.position;
				pos.y = 0;		
				if ((adjustAttackZone + p - pos).magnitude < TurnRadius) {
						_bReachAttackZone = true;
				}
		}
		/// <summary>
		/// Moves first along the current heading, then turns toward the target from the new spot.
		/// Target yaw is 360 - atan2(dz,dx); angDist gives the turn in 0..360. Under 180 it raises
		/// yaw and banks the models with mode 0, otherwise it lowers yaw with mode 1. Each step
		/// turns at most Rotate·time and snaps when closer, e.g. yaw 10, target 50, Rotate 30, time
		/// 0.5 give 25.
		/// </summary>
		void  FlyToPos (float time, Vector3 position)
		{
				Vector3 pos = base.transform.position;
				float angY = base.transform.eulerAngles.y;
				Vector3 f = new Vector3 (Mathf.Cos (angY / 57.29578f), 0, -Mathf.Sin (angY / 57.29578f));			
				pos = pos + f * SpeedNow * time;
				float z = base.transform.eulerAngles.z;
				Vector3 f2 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
				pos = pos + f2 * 2 * time;
				Vector3 eu = base.transform.eulerAngles;
				Vector3 r_dir = position - pos;
				float angX = 360 - Mathf.Atan2 (r_dir.z, r_dir.x) * 180f / 3.1415927f;				
				bool dir = true; // clockwise
				float angle = angDist (angX, angY); //target angle
				if (angle < 180 && angle >= 0) {
						dir = true;// clockwise
				} else
						dir = false;//counterclockwise	               
				if (angle >= 0.01 && angle < 359.99) {	//not equal angX	             
						float rc = Rotate * time;//turn how many angle            
						if (dir) {
								if (rc > angle) {
										eu.y = angX;	
								} else {
										eu.y = eu.y + rc;				
								}
								TurnDirection (0, time);
						} else {
								if (rc > (360 - angle)) {
										eu.y = angX;	
								} else
										eu.y = eu.y - rc;	
								TurnDirection (1, time);
						}
				} else {			
						eu.y = angX;	
						TurnDirection (2, time);	
				}
				eu = climbhill (pos, eu, time);		
				base.transform.eulerAngles = eu;
				base.transform.position = pos;
		}
		/// <summary>
		/// Moves like FlyToPos, but the target yaw, 180 minus the bearing, points straight away
		/// from position, and the models are not banked; AROUND_SHIP uses it to leave the centre
		/// until the circle zone is reached.
		/// </summary>
		void  flyToPatrolCircle (float time, Vector3 position)
		{
				Vector3 pos = base.transform.position;
				float angY = base.transform.eulerAngles.y;
				Vector3 f = new Vector3 (Mathf.Cos (angY / 57.29578f), 0, -Mathf.Sin (angY / 57.29578f));			
				pos = pos + f * SpeedNow * time;
				float z = base.transform.eulerAngles.z;
				Vector3 f2 = new Vector3 (0, Mathf.Sin (z / 57.29578f), 0);			
				pos = pos + f2 * 2 * time;		
				Vector3 eu = base.transform.eulerAngles;
				Vector3 r_dir = position - pos;
				float angX = 180 - Mathf.Atan2 (r_dir.z, r_dir.x) * 180f / 3.1415927f;			
				bool dir = true; // clockwise
				float angle = angDist (angX, angY); //target angle
				if (angle < 181 && angle >= 0) {
						dir = true;// clockwise
				} else
						dir = false;//counterclockwise	               
				if (angle >= 0.01 && angle < 359.99) {	//not equal angX	             
						float rc = Rotate * time;//turn how many angle            
						if (dir) {
								if (rc > angle) {
										eu.y = angX;	
								} else {
										eu.y = eu.y + rc;				
								}							
						} else {
								if (rc > (360 - angle)) {
										eu.y = angX;	
								} else
										eu.y = eu.y - rc;						
						}
				} else {			
						eu.y = angX;	
					
				}
				eu = climbhill (pos, eu, time);

				base.transform.eulerAngles = eu;
				base.transform.position = pos;
		}
		/// <summary>
		/// Sets _bReachCircleZone once the flattened distance from the centre reaches r - 5, e.g.
		/// at 25 for a radius of 30.
		/// </summary>
		void  isArrvingCircleZone (Vector3 pos, float r)
		{						
				Vector3 tPos = base.transform.position;
				tPos.y = 0;
				float d = (pos - tPos).magnitude;
				if (d >= r - 5) {
						_bReachCircleZone = true;
				}
		}
		/// <summary>
		/// angX is the yaw pointing straight away from the centre; once the heading is 90 to 95
		/// degrees from it the plane flies roughly tangent, and orbiting starts.
		/// </summary>
		void  circleAround (Vector3 pos)
		{
				Vector3 tPos = base.transform.position;
				tPos.y = 0;		
				Vector3 dis = tPos - pos;
				float angX = -Mathf.Atan2 (dis.z, dis.x) * 180f / 3.1415927f;
				Vector3 angle = base.transform.eulerAngles;
				float dest_angle = angDist (angle.y, angX);
				if (dest_angle >= 90 && dest_angle <= 95) {
						_bCircling = true;
				} 
		}
	
		/// <summary>
		/// Resets run before the same-state check, so re-entering ATTACK or GOATTACKPOINT restarts
		/// the approach and re-entering FLY_TO_POS clears arrival. Every state except FLY_TO_POS
		/// empties the route points.
		/// </summary>
		public void  ChangeState (int st)
		{		
				if (st == (int)PlaneState.FLY_TO_POS) {//prepare to destnation
						_bArriveDest = false;
				} else if (st == (int)PlaneState.ATTACKING) {////格斗的状态			
						clearRoad (true);
				} else if (st == (int)PlaneState.ATTACK || st == (int)PlaneState.GOATTACKPOINT) {
						clearRoad (true);
						_bReachAttackZone = false;
						_bReadyToAttack = false;
				} else {
						clearRoad (true);
				}
			
				if (state == st)
						return;
				// Leaving an orbit state clears its phase flags, so the next orbit starts again
				// with the approach.
				if (state == (int)PlaneState.AROUND_SHIP || state == (int)PlaneState.AROUND) {			
						_bReachCircleZone = false;
						_bCircling = false;
				}
				state = st;
				
				if (state == (int)PlaneState.ATTACKING) {
						changespeed ();
				
			
						Vector3 target;// 攻击点(目标points)
						if (Enemy) {
								// The run ends mAttackPreDist short of the attack zone along the
								// AttackAng direction; target is the offset from the plane to that
								// end point, with its height change halved.
								Vector3 d = new Vector3 (Mathf.Cos (AttackAng / 57.29578f) * mAttackPreDist, 0f, Mathf.Sin (AttackAng / 57.29578f) * mAttackPreDist);
								target = Enemy.transform.localPosition + attackZone - d - base.transform.position;		
								target.y = target.y / 2;	
						} else {
								Vector3 d = new Vector3 (Mathf.Cos (AttackAng / 57.29578f) * mAttackPreDist, 0f, Mathf.Sin (AttackAng / 57.29578f) * mAttackPreDist);
								target = AttackPoint + attackZone - d - base.transform.position;		
								target.y = target.y / 2;	
						}
						// Dividing by mPreTime gives the per-second step that covers the offset in
						// mPreTime seconds; mAttAng likewise spreads the shortest yaw change, from
						// angDist2, over the run.
						mAttDir = target / mPreTime;					
						float dy = 180f - AttackAng;
						float angDest = angDist2 (dy, base.transform.localEulerAngles.y);					
						mAttAng = angDest / mPreTime;
						// The dive ends at the run's end point at the current height, with its
						// control point midway at y -2, so at the midpoint the group is at half
						// its height minus 1.
						if (m_bSituka) {
								situka_end = target + base.transform.position;
								situka_end.y = base.transform.position.y;
								situka_start = base.transform.position;
								situka_center = (situka_end + situka_start) / 2f;
								situka_center.y = -2f;	
								situka_startTime = Time.realtimeSinceStartup;
						}
				} else if (st == (int)PlaneState.BACK) {
						Enemy = null;
						AirTarget = null;
						Escort_plane = null;
						Escort_ship = null;
				} else if (st == (int)PlaneState.LANDING) {			
						// Speed becomes distance/10, e.g. 3 from 30 units away, so the landing
						// takes about ten seconds; the models are levelled.
						float dis = (Player.transform.position - base.transform.position).magnitude;
						SpeedNow = dis / 10.0f;
						int num = planeList.Count;
				
						for (int i=0; i< planeList.Count; i++) {
								GameObject p = planeList [i];
								Vector3 eu = p.transform.eulerAngles;
								eu.x = 0;
								p.transform.eulerAngles = eu;							
						}						
				} else if (st == (int)PlaneState.PREPAIR_TO_LAUNCH) {
						// Relaunch reset: cruise speed, no enemy, no hit slowdown, and Destination
						// at (-1,-1,-1).
						mSpeed = Speed;
						SpeedNow = Speed;
						Enemy = null;
						mUnderHit = false;
						calRotate ();
						reduce_factor = 1;		
						Destination = -Vector3.one;
				}
		}
/// <summary>
/// 是否到达攻击地点。
/// </summary>
/// <param name='p'>
/// P。
/// </param>
		void  isArrvingAttackRange (Vector3 p)
		{					
				Vector3 pos = transform.position;
				pos.y = 0;
				float dis = (attackZone + p - pos).magnitude;
				if (dis < 1.0f) {
						_bReadyToAttack = true;
						if (Player && Player is ECComponentHostPlayer) {
								// Host player only; because _bReadyToAttack stops further checks
								// until ChangeState resets it, the Lua global AirReadyAttack gets
								// this id once per approach.
								LuaDLL.lua_getglobal (wLua.L.L, "AirReadyAttack");
								LuaDLL.lua_pushnumber (wLua.L.L, id);
								wLua.L.Call (1);
						}
				}
		}
		void  arriveDest ()
		{
				Vector3 pos = transform.position;
				pos.y = 0;
				if ((Destination - pos).magnitude < 0.3f) {
						_bArriveDest = true;
				}
		}
		/// <summary>
		/// Wraps a1 - a2 into 0..360, e.g. angDist(10, 350) is 20 and angDist(350, 10) is 340.
		/// </summary>
		float angDist (float a1, float a2)
		{
				float a = a1 - a2;
				while (a < 0.0f)
						a += 360.0f;
				while (a >= 360.0f)
						a -= 360.0f;
				return a;
		}
	
		/// <summary>
		/// Wraps into -180..180, the signed shortest turn, e.g. angDist2(350, 10) is -20.
		/// </summary>
		float angDist2 (float a1, float a2)
		{
				float a = a1 - a2;
				while (a < -180.0f)
						a += 360.0f;
				while (a >= 180.0f)
						a -= 360.0f;
				return a;
		}
		/// <summary>
		/// False only while preparing to launch, taking off or dead.
		/// </summary>
		public bool IsShowMap ()
		{
				if (state == (int)PlaneState.PREPAIR_TO_LAUNCH || state == (int)PlaneState.TAKINGOFF || state == (int)PlaneState.PLANEDEAD) {
						return false;
				} else
						return true;
		}
		/// <summary>
		/// Places the group at (_x, Height, _z) with yaw ang and sets state directly, without
		/// ChangeState's flag resets, then snaps the models into formation. ammo false sets max
		/// speed; otherwise Start restores cruise speed. It then stores the targets each state
		/// needs and clears others where listed.
		/// </summary>
		public void  SetAirInfo (float _x, float _z, float ang, int st, bool ammo, float dst_x, float dst_z,
                                 float attackAng, ECComponentPlayer ec, ECComponentPlane tc, ECComponentPlane al, Vector3 pos)
		{
				Vector3 p = new Vector3 (_x, Height, _z);
				base.transform.localPosition = p;
				Vector3 ea = new Vector3 (0, ang, 0);
				base.transform.eulerAngles = ea;
				state = st;
				TweenTo (1.0f);
				if (!ammo) {//没有炸弹
						changespeed ();
				} else {
						Start ();
				}
				if (state == (int)PlaneState.FLY_TO_POS) {
				
						Destination = new Vector3 (dst_x, 0, dst_z);
						AirTarget = null;
						Enemy = null;
						Escort_plane = null;
						Escort_ship = null;
				} else if (state == (int)PlaneState.ATTACK) {
						if (Type == 1) {
								AirTarget = tc;
						} else {
								Enemy = ec;
								AttackAng = attackAng;
						}
						Escort_plane = null;
						Escort_ship = null;
				} else if (state == (int)PlaneState.ATTACKPLANES || state == (int)PlaneState.ENGAGEWITHFIGHTER) {
						AirTarget = tc;
				} else if (state == (int)PlaneState.ESCORT_ATTACKPLANES || state == (int)PlaneState.ESCORT_ENGAGE || state == (int)PlaneState.ESCORT_GOATTACK) {
						AirTarget = tc;
						Escort_plane = al;
				} else if (state == (int)PlaneState.AROUND_SHIP) {
						Escort_ship = ec;
						EscortPos = pos;
						Vector3 posEsort;
						if (Escort_ship.IsVisible) {
								posEsort = ec.transform.position;
						} else {
								posEsort = pos;
						}
						p.y = 0;
						Vector3 d = p - posEsort;
						// If the group is already on or outside the circle, less 0.5, the approach
						// phases are skipped and orbiting starts at once.
						if (d.magnitude >= aroundshipRadius - 0.5) {
								_bCircling = true;
								_bReachCircleZone = true;
						}
				} else if (state == (int)PlaneState.GO_AROUNDSHIP) {
						Escort_ship = ec;
						EscortPos = pos;
						
				} else if (state == (int)PlaneState.AROUND_PLANE) {
						Escort_plane = al; 
						EscortPos = pos;//获取编队飞机跟随点
				} else if (state == (int)PlaneState.BACK) {
						LandPos = pos;
				} else if (state == (int)PlaneState.AROUND) {
						p.y = 0;
						Destination = new Vector3 (dst_x, 0, dst_z);
						if ((p - Destination).magnitude >= Radius - 0.5) {
								_bCircling = true;
								_bReachCircleZone = true;
						}
				} else if (state == (int)PlaneState.GOATTACKPOINT) {
						AttackPoint = new Vector3 (dst_x, 0, dst_z);
						Escort_ship = null;
						AirTarget = null;
						Enemy = null;
				}
		}
	
		/// <summary>
		/// A hit slows to 80% of mSpeed, e.g. 10 to 8; turn rates are recomputed so the turn radii
		/// stay the same.
		/// </summary>
		public void  SetUnderAttack (bool underattack)
		{
				mUnderHit = underattack;		
				if (underattack) {		
						reduce_factor = 0.8f;	
						SpeedNow = mSpeed * 0.8f;	
						calRotate ();				
				} else {	
						reduce_factor = 1f;
						SpeedNow = mSpeed;	
						calRotate ();				
				}				
		}
		
		/// <summary>
		/// Route points are stored at cruise Height, whatever y the caller passes.
		/// </summary>
		public void  addRoadPoint (Vector3 pos)
		{
				pos.y = Height;
				mRoadPoints.Add (pos);
				
		}
		/// <summary>
		/// 是否清除所有路线点，或者第一个路线点.
		/// </summary>
		/// <param name='clearall'>
		/// 是否清除所有路线点，或者第一个路线点.
		/// </param>
		public void  clearRoad (bool clearall)
		{
			
				if (clearall)
						mRoadPoints.Clear ();
				else {
						if (mRoadPoints.Count > 0)
						mRoadPoints.RemoveAt (0);
				}
		}
		/// <summary>
		/// Quadratic Bézier (1-t)²·start + 2t(1-t)·center + t²·end written out per axis, giving
		/// start at t 0 and end at t 1.
		/// </summary>
		Vector3 situkaLine (float t, Vector3 start, Vector3 end, Vector3 center)
		{
				Vector3 position;
				position.x = t * t * (end.x - 2 * center.x + start.x) + start.x + 2 * t * (center.x - start.x);
				position.y = t * t * (end.y - 2 * center.y + start.y) + start.y + 2 * t * (center.y - start.y);
				position.z = t * t * (end.z - 2 * center.z + start.z) + start.z + 2 * t * (center.z - start.z);
				return position;
		}
}
