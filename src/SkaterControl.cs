/*
 * Runs the rider in a side-scrolling level: a Rigidbody on two WheelColliders, steered by a
 * RoleState machine that also drives sprite clips, sounds, pickups, checkpoints, lives and saved
 * results. Update clears the per-frame force and torque values, works out the state from wheel
 * contact, and picks motor torque and mid-air righting torque. FixedUpdate applies the values
 * Update last stored. Input comes in through BtnFore (pedal) and BtmJump (jump). A Rock hit leads
 * through DEAD and DEADOVER to a checkpoint respawn or the "over" scene, and passing OverPos leads
 * through GAMEOVER and GAMELEAVE to saving and loading "over".
 */
using UnityEngine;

public class SkaterControl : MonoBehaviour {
	/// <summary>
	/// Looked up again in CheckRoleDead if it is null when that runs.
	/// </summary>
	GameObject camera;
	public enum RoleAction
	{
		IDLE = 0,
		FORCE = 1
	};
	
	public enum RoleState
	{
		RUN = 0,
		JUMP = 1,
		DEAD = 2,
		START = 3,
		DEADOVER = 4,
		GAMEOVER = 5,
		GAMELEAVE = 6,
		PAUSE = 7,//游戏暂停
	}
	bool bLand = false;
	AudioSource AudiBgSource;
	AudioSource AudiLandSource;
	AudioSource AudiPressSource;
	AudioSource AudiEatSource;
	AudioSource AudiDeadSource;
	AudioSource AudiJumpSource;
	AudioSource AudiShortJump;
	AudioSource AudiLongJump;
	AudioSource AudiEnd;
	
	
	/// <summary>
	/// 1 means sound effects are on; read from GlobalScript in Start and checked before every
	/// effect sound.
	/// </summary>
	int bSound = 1;
	int FaceState = 0;
	/// <summary>
	/// Start sets this to the same value as mStartTime; GetFaceState reports the happy face for
	/// mHappyLongTime seconds after it.
	/// </summary>
	float mHappyStartTime;
	float mHappyLongTime = 2;
	
	RoleAction mActionState = RoleAction.IDLE;
	
	int mForceMaxCircle = 3;
	/// <summary>
	/// Set to 1 when pedaling starts in BtnFore and back to 0 when ForceOver returns to idle.
	/// </summary>
	int mForceCircle = 0;
	float mConstForce = 100.0f;
	float mAddForce = 3000;
	float mExtForce = 14500;
	/// <summary>
	/// Added to NowDownForce on each active frame; FixedUpdate adds a further 100000 on top.
	/// </summary>
	float mDownForce = 8000;
	float mExplodeForce = 600;
	float mExplodeModify = 0;
	
	/// <summary>
	/// Base mid-air righting torque. Update scales it by 4 to 30 depending on tilt, and FixedUpdate
	/// spins a dead rider with 6000 times this value.
	/// </summary>
	float mConstTorque = -50000;
	float mShangTorque = -3000;
	
	float mRoleMass = 80f;
	
	/// <summary>
	/// Time of the last forward press. The pedal boost and ForceOver compare Time.time - mStartTime
	/// with mAddTime.
	/// </summary>
	float mStartTime = 0;
	
	RoleState mState = RoleState.START;
	float mCheckDis = 80;
	
	/// <summary>
	/// NowAdd, NowDownForce and mTorque are filled by Update and applied in FixedUpdate.
	/// </summary>
	float NowAdd;
	float NowDownForce;
	float mTorque;
	float NowShangForce;
	
	GameObject mDust;
	exSpriteAnimation mDustScript;
	
	float mAddDownForce = 3000;
	float mLeftForce = -1500;
	
	/// <summary>
	/// Length in seconds of the boost window after each forward press.
	/// </summary>
	float mAddTime = 2f;
	float mRoleMaxvelocity = 500;
	
	RaycastHit hitt = new RaycastHit();

	
	WheelCollider mFrontWc;
	WheelCollider mBackWc;
	public GameObject pos1;
	public GameObject pos2;
	public GameObject pos3;
	public GameObject OverPos;
	RidderGlobalVar GlobalScript;
	SkaterCamera CameraScript;
	public GameObject CheckPre;
	public GameObject ANumOne;
	public GameObject ANumThree;
	public GameObject ANumFive;
	public int mLevel;
	public int mTotalDis;
	public SelectLev.LevleData mLevelData;
	Vector3 saveVelocity;
	Vector3 saveAngularVelocity;
	
	public int mLifeCount = 5;
	/// <summary>
	/// The three checkpoints in order of x; FindCheckPoint scans them from the end and relies on
	/// that order.
	/// </summary>
	Vector3[] GamePos;
	float mDeadMaxAngle = 88;
	float mDisMaxx = 6990;
	float mDisMiny = -425;
	/// <summary>
	/// Trick bonus points, raised by Num1Mid and Num2Mid, and counted into getScore.
	/// </summary>
	public int EffectScore = 0;
	Vector3 DeadPos;
	/// <summary>
	/// Name of the clip last started through this script. Update reads it on landing to tell a
	/// trick clip from riding.
	/// </summary>
	string mClipName = "RideIdle";

	/// <summary>
	/// 1 means the jump came from a press; Update plays a trick effect once both wheels are off the
	/// ground and then clears it.
	/// </summary>
	int mJumpReason = 0;
	RoleState mOldState;
	
	GameObject goSpeed;
	GameObject goJump;
	/// <summary>
	/// bSelf and PressJumpTime form a timer for the level 1 jump tutorial, which JumpSelf reads.
	/// </summary>
	bool bSelf;
	float PressJumpTime;
	int rewardcount;




//school guide
	void DisplaySpeedIntro()
	{
		// Shows the tap-for-speed prompt while level 1 waits to start with the rider before the
		// second checkpoint, placed 150 to the right of and 50 below the rider. The active check
		// keeps the clip from restarting every frame.
		if(getState()==RoleState.START && mLevel==1){
			if(transform.position.x<pos2.transform.position.x){
				if(!goSpeed.active){
			 		goSpeed.active = true;
					goSpeed.transform.position = new Vector3(transform.position.x+150,transform.position.y-50,goSpeed.transform.position.z);
					exSpriteAnimation Ani = goSpeed.GetComponent<exSpriteAnimation>();
					Ani.Stop();
					Ani.Play("TapSpeed");
				}
			}
		}
	}
	
	void DisplayJumpIntro()
	{
		// Freezes the rider and keeps its motion, so that BtmJump's tutorial branch can restore it
		// with an upward boost.
		saveVelocity = rigidbody.velocity;
		saveAngularVelocity = rigidbody.angularVelocity;
		rigidbody.isKinematic = true;
		
		goJump.active = true;
		goJump.transform.position = new Vector3(transform.position.x+200,transform.position.y-50,goJump.transform.position.z);
		exSpriteAnimation Ani = goJump.GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play("TapJump");
		
		PressJumpTime = Time.time;
		
	}
	
	void JumpSelf()
	{
		// Once 0.2 s have passed since the tutorial jump was released, this marks the jump as
		// player-made, so Update plays a trick effect while the rider is airborne.
		if(mLevel==1){
			if(bSelf){
				if(Time.time-PressJumpTime>0.2f){
					mJumpReason = 1;
					bSelf = false;
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Finds scene objects by name. GetComponent on a missing object would throw, so the scene
		// must contain each named object.
		GameObject go1 = GameObject.Find("GlobalOb");
		GlobalScript = (RidderGlobalVar)go1.GetComponent(typeof(RidderGlobalVar));
		
	 	mDust = GameObject.Find("Dust");
		mDustScript = mDust.GetComponent<exSpriteAnimation>();
		
		rigidbody.mass = mRoleMass;
		// A center of mass 60 units below the body keeps the bike upright. Death sets it to zero,
		// and every restart sets it back.
		rigidbody.centerOfMass = new Vector3(0,-60,0);
		
		go1 = GameObject.Find("back");
		mBackWc = (WheelCollider)go1.GetComponent(typeof(WheelCollider));
		
		go1 = GameObject.Find("front");
		mFrontWc = (WheelCollider)go1.GetComponent(typeof(WheelCollider));
		
		mBackWc.motorTorque = 0;
		mFrontWc.motorTorque = 0;
		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "RideIdle" );
		mClipName = "RideIdle";
		
		mActionState = RoleAction.IDLE;
		mForceCircle = 0;
		// Dating the last press 5 s in the past means the 2 s boost window is already closed, so
		// ForceOver goes straight to idle.
		mStartTime = Time.time-5f;
		mHappyStartTime = mStartTime;
		
		camera = GameObject.Find("Main Camera");
		CameraScript = (SkaterCamera)camera.GetComponent(typeof(SkaterCamera));
		
		
		go1 = GameObject.Find("bg");
		AudiBgSource = go1.GetComponent<AudioSource>();
		
		if(GlobalScript.GetMusic()==1)
			AudiBgSource.Play();
		
		
		bSound = GlobalScript.GetSound();
		go1 = GameObject.Find("land");
		AudiLandSource = go1.GetComponent<AudioSource>();
		
		go1 = GameObject.Find("press");
		AudiPressSource = go1.GetComponent<AudioSource>();

		//EatSource
		go1 = GameObject.Find("eat");
		AudiEatSource = go1.GetComponent<AudioSource>();
		
		go1 = GameObject.Find("dead");
		AudiDeadSource = go1.GetComponent<AudioSource>();
		
		go1 = GameObject.Find("jump");
		AudiJumpSource = go1.GetComponent<AudioSource>();
		
		go1 = GameObject.Find("ShortJump");
		AudiShortJump = go1.GetComponent<AudioSource>();
		
		go1 = GameObject.Find("LongJump");
		AudiLongJump = go1.GetComponent<AudioSource>();
		
		//HappyEnd
		go1 = GameObject.Find("HappyEnd");
		AudiEnd = go1.GetComponent<AudioSource>();
		
		
		GamePos = new Vector3[3];
		GamePos[0] = pos1.transform.position;
	 	GamePos[1] = pos2.transform.position;
	 	GamePos[2] = pos3.transform.position;
		
		transform.position = new Vector3(pos1.transform.position.x,pos1.transform.position.y,pos1.transform.position.z);
		
		saveVelocity = rigidbody.velocity;
		saveAngularVelocity = rigidbody.angularVelocity;
		// The body stays kinematic until the first BtnFore or BtmJump press releases it.
		rigidbody.isKinematic = true;
		
		setState(RoleState.START);
		
		// Markers are placed 120 units left of each checkpoint, at z 600.
		GameObject check1 = GameObject.Instantiate(CheckPre) as GameObject;
		check1.transform.position = new Vector3(pos1.transform.position.x-120,pos1.transform.position.y,600);
	 	GameObject check2 = GameObject.Instantiate(CheckPre) as GameObject;
		check2.transform.position = new Vector3(pos2.transform.position.x-120,pos2.transform.position.y,600);
		GameObject check3 = GameObject.Instantiate(CheckPre) as GameObject;
		check3.transform.position = new Vector3(pos3.transform.position.x-120,pos3.transform.position.y,600);
		
		// Save keys use mLevel-1, so level 1 reads "BmxDrodDataLevel0BDis".
		mLevelData.mBestDis = PlayerPrefs.GetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "BDis");
		mLevelData.mCoin = 0;
		mLevelData.mCup = 0;
		mLevelData.mDis = 0;
		mLevelData.mHeart = 0;
		mLevelData.mState = 1;
		mLevelData.mTCoin = 0;
		mLevelData.mTCup = 0;
		
		GlobalScript.SetCurrentLevel(mLevel);
		
		//TotaCoin
		if(mLevelData.mTCoin==0){
			go1 = GameObject.Find("CoinManage");
			// Totals come from the child counts of the coin and cup managers. SaveOverData caps
			// the collected counts at these totals.
			mLevelData.mTCoin = go1.transform.childCount;
			
			go1 = GameObject.Find("CupManage");
			mLevelData.mTCup = go1.transform.childCount;
		}
		
		mTotalDis = (int)(OverPos.transform.position.x - pos1.transform.position.x);
		
		// The tutorial prompts are fetched only in level 1. The tutorial branches in
		// DisplaySpeedIntro, BtnFore and BtmJump check mLevel==1 before touching them.
		if(mLevel==1){
			goSpeed = GameObject.Find("TapSpeed");
			goSpeed.active = false;
			
			goJump = GameObject.Find("TapJump");
			goJump.active = false;
		}
		
	}
	
	public int getScore()
	{
		// Score is distance from the start plus bonuses. For example, 1000 units, EffectScore 300,
		// 3 coins and 1 cup give 1000+300+300+500 = 2100.
		return (int)(transform.position.x-pos1.transform.position.x)+EffectScore+mLevelData.mCoin*100+mLevelData.mCup*500;
	}
	
	public int GetCheckCount()
	{
		return 3;
	}
	
	public int GetDisCheck(int num)
	{
		// Returns the distance of checkpoint num (1 to 3) from the start. Checkpoint 1 and any
		// other number give 0.
		if(num==1){
			return 0;
		}else if(num==2){
			return (int)(pos2.transform.position.x - pos1.transform.position.x);
		}else if(num==3){
			return (int)(pos3.transform.position.x - pos1.transform.position.x);
		}
		return 0;
	}
	
	public Vector3 FindCheckPoint(Vector3 DeadPos)
	{
		// Walks backward and returns the furthest checkpoint strictly behind the death x. A death
		// between pos2 and pos3 returns pos2, and a death at or before pos1 returns Vector3.zero.
		for(int i=GamePos.Length-1;i>=0;i--)
		{
			if(GamePos[i].x<DeadPos.x){
				return new Vector3(GamePos[i].x,GamePos[i].y,GamePos[i].z);
			}
		}
		
		return Vector3.zero;
	}
	
	public int GetFaceState()
	{
		// Faces are 0 normal, 1 happy, 2 nose up between 5 and 90 degrees while running, and 3
		// dead. JUMP always gives 1, and states not listed give 0.
		FaceState = 0;
		if(mState==RoleState.RUN){
			if(!((transform.eulerAngles.z>5 && transform.eulerAngles.z<90))){
				// For mHappyLongTime (2 s) after mHappyStartTime the level face is 1 rather than
				// 0.
				if((mHappyStartTime + mHappyLongTime) < Time.time)
				{
					FaceState = 0;
				}
				else {
					FaceState = 1;
				}

			}else{
				FaceState = 2;
			}
		}else if(mState==RoleState.JUMP){
			FaceState = 1;
		}else if(mState==RoleState.DEAD){
			FaceState = 3;
		}
		return FaceState;
	}
	
	public RoleState getState()
	{
		return mState;
	}
	
	void setState( RoleState State )
	{
		mState = State;
	}
	
	void DoPlayEffect()
	{
		// Unity reports eulerAngles.z from 0 to 360. A roughly level rider moving faster than 200
		// gets a side or hand trick, a nose up of 5 to 32 degrees gets a back, front or rotate
		// trick, and a nose down of 325 to 355 degrees gets Backh.
		if(((transform.eulerAngles.z>=0)&&(transform.eulerAngles.z<=5))||((transform.eulerAngles.z>=355)&&(transform.eulerAngles.z<=360))||((transform.eulerAngles.z<=0)&&(transform.eulerAngles.z>=-5))){
			if(rigidbody.velocity.x>200){
				switch(Random.Range(0,2)){
				case 0:
					PlayCe();
				break;
				case 1:
					PlayHand();
				break;
				case 2:
					PlayCe();
				break;
				}//switch
				
				// Random.Range(5,8) yields 5, 6 or 7, so the sound plays about one time in three.
				if(bSound==1 && Random.Range(5,8)==6)
					AudiShortJump.Play();
			}
			
		}if(transform.eulerAngles.z>5 && transform.eulerAngles.z<=32){
			
			switch(Random.Range(0,3)){
			case 0:
				PlayRotateb();
			break;
			case 1:
				PlayBack();
			break;
			case 2:
				PlayFront();
			break;
			case 3:
				PlayBack();
			break;
			}//switch
			
			if(bSound==1 && Random.Range(5,8)==6)
				AudiLongJump.Play();
			
		}else if((transform.eulerAngles.z>325 && transform.eulerAngles.z<355)||(transform.eulerAngles.z<-5 && transform.eulerAngles.z>-31)){
			PlayBackh();
			
			if(bSound==1 && Random.Range(5,8)==6)
				AudiLongJump.Play();
		}
	}
	
	
	public void CheckOverPoint()
	{
		// Only a rider in RUN finishes, so crossing OverPos in the air waits for the landing. The
		// rider is then frozen, and the reward clip starts.
		if(transform.position.x>OverPos.transform.position.x && getState()==RoleState.RUN){
			rewardcount = 0;
			setState(RoleState.GAMEOVER);
			transform.rotation = new Quaternion(0,0,0,0);
			rigidbody.isKinematic = true;
			
			exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "Ef_Reward" );
			if(bSound==1)
				AudiEnd.Play();
			
		}
	}
	
	public void SetPause()
	{
		// Already paused: the saved velocity and the state to return to are kept.
		if(getState()==RoleState.PAUSE)
			return;
		// The body is released only in active states. START, GAMEOVER and GAMELEAVE already hold
		// it kinematic, and their saved velocities must not be overwritten.
		if(getState()!=RoleState.START && getState()!=RoleState.GAMEOVER
			&& getState()!=RoleState.GAMELEAVE )
		{
			saveVelocity = rigidbody.velocity;
			saveAngularVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}
		
		mOldState = getState();
		setState(RoleState.PAUSE);
		
	}
	
	public void CancelPause()
	{
		// Returns to the state saved by SetPause. Only active states get their physics back, and
		// GAMEOVER restarts its reward clip.
		setState(mOldState);
		if(getState()!=RoleState.START && getState()!=RoleState.GAMEOVER 
			&& getState()!=RoleState.GAMELEAVE )
		{
			rigidbody.isKinematic = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngularVelocity;
			rigidbody.WakeUp();
		}else if(getState() == RoleState.GAMEOVER){
			
			exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "Ef_Reward" );
		}
	}
	
	public void SaveOverData( int State )
	{
		// State is 2 when Update handles GAMELEAVE and 1 when CheckRoleDead runs out of lives.
		// Collected counts are capped at the level totals before they are saved.
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "TCoin",mLevelData.mTCoin);
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "TCup",mLevelData.mTCup);
		
		if(mLevelData.mCoin>mLevelData.mTCoin){
			mLevelData.mCoin = mLevelData.mTCoin;
		}
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "Coin",mLevelData.mCoin);
		
		if(mLevelData.mCup>mLevelData.mTCup){
			mLevelData.mCup = mLevelData.mTCup;
		}
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "Cup",mLevelData.mCup);
		
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "Heart",mLifeCount);
		// The saved "Dis" value is the full getScore, bonuses included. "BDis" is written only
		// when it beats the best value loaded in Start.
		mLevelData.mDis = getScore();
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "Dis",mLevelData.mDis);
		
		
		PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "State",State);
		
		if(mLevelData.mBestDis<mLevelData.mDis){
			PlayerPrefs.SetInt("BmxDrodDataLevel" + (mLevel-1).ToString() + "BDis",mLevelData.mDis);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// These are cleared on every frame, so a force applies only while Update keeps setting it.
		NowAdd = 0;
		NowDownForce = 0;
		mTorque = 0;
		NowShangForce = 0;
		JumpSelf();
		
		if(mState == RoleState.START){
			DisplaySpeedIntro();
		}else if(mState == RoleState.GAMEOVER){
		}else if(mState == RoleState.GAMELEAVE){
			// Saves the result and leaves on the same frame. RewardOver moves the game into this
			// state.
			SaveOverData(2);
			Application.LoadLevel("over");
		}else if(mState == RoleState.DEAD){
			// A dead rider's positive speeds are capped at mRoleMaxvelocity. For example, (700,
			// -300) becomes (500, -300), and the velocity is rewritten only when a cap was
			// applied.
			float xX,yY;
			bool mbS = false;
			if(rigidbody.velocity.x>mRoleMaxvelocity){
				xX = mRoleMaxvelocity;
				mbS = true;
			}else{
				xX = rigidbody.velocity.x;
			}
			if(rigidbody.velocity.y>mRoleMaxvelocity){
				yY = mRoleMaxvelocity;
				mbS = true;
			}else{
				yY = rigidbody.velocity.y;
			}
			if(mbS){
				rigidbody.velocity = new Vector3( xX , yY , 0 );
			}
		}else if(mState == RoleState.PAUSE){
		}else{
			if(rigidbody.velocity.x>mRoleMaxvelocity){
				rigidbody.velocity = new Vector3( mRoleMaxvelocity ,  rigidbody.velocity.y , 0 );
			}
			
			// The rider counts as RUN only with both wheels down, and as JUMP as soon as either
			// wheel lifts.
			if(mFrontWc.isGrounded && mBackWc.isGrounded){
				if(mState!=RoleState.RUN){
					setState(RoleState.RUN);
					rigidbody.centerOfMass = new Vector3(0,-60,0);
					
					bLand = true;
					
					//role
					if(mClipName.IndexOf("RideForce")<0 && mClipName.IndexOf("RideIdle")<0){
						ForceOver();
					}
				}
				
			}else{
				if(mState!=RoleState.JUMP){
					setState(RoleState.JUMP);
					// The trick effect needs both wheels airborne and a pressed jump. mJumpReason
					// is cleared afterward, so the effect plays once per jump.
					if(mJumpReason==1 && !mFrontWc.isGrounded && !mBackWc.isGrounded){
						DoPlayEffect();
						mJumpReason = 0;
					}
				}else{
					if(mJumpReason==1 && !mFrontWc.isGrounded && !mBackWc.isGrounded){
						DoPlayEffect();
						mJumpReason = 0;
					}
					
				}
				
			}
		
			NowDownForce += mDownForce;
			
			if(mState==RoleState.RUN){
				// Within 2 s of a forward press, the wheels push hard until the rider nears 450
				// (mRoleMaxvelocity - 50). After the window they push hard only below 200, and
				// otherwise give a small 0.6.
				if((Time.time-mStartTime)<=mAddTime){
					if(rigidbody.velocity.x < mRoleMaxvelocity-50){
						mBackWc.motorTorque = 20;
						mFrontWc.motorTorque = 20;
					}else{
						mBackWc.motorTorque = 0.6f;
						mFrontWc.motorTorque = 0.6f;
					}
				}else{
					if(rigidbody.velocity.x < 200f){
						mBackWc.motorTorque = 20;
						mFrontWc.motorTorque = 20;
					}else{
						mBackWc.motorTorque = 0.6f;
						mFrontWc.motorTorque = 0.6f;
					}
				}
				
			}else if(mState==RoleState.JUMP){
				// Above 320 the rider gets a backward push of mLeftForce.
				if(rigidbody.velocity.x>320){
					NowAdd=0;
					NowAdd+=mLeftForce;
				}
				if(!mFrontWc.isGrounded && !mBackWc.isGrounded){
					// Airborne torque grows with tilt to level the bike. For example, z=45 gives
					// -50000*8 = -400000, and z=310 gives +800000.
					if(transform.eulerAngles.z>10 && transform.eulerAngles.z<=30){
						mTorque = mConstTorque*4;
					}else if(transform.eulerAngles.z>30 && transform.eulerAngles.z<=60){
						mTorque = mConstTorque*8;
					}else if(transform.eulerAngles.z>60 && transform.eulerAngles.z<=90){
						mTorque = mConstTorque*16;
					}else if(transform.eulerAngles.z>330 && transform.eulerAngles.z<350){
						mTorque = -1*mConstTorque*10;
					}else if(transform.eulerAngles.z>300 && transform.eulerAngles.z<=330){
						mTorque = -1*mConstTorque*16;
					}else if(transform.eulerAngles.z>270 && transform.eulerAngles.z<=300){
						mTorque = -1*mConstTorque*16;
					}else{
						mTorque = 0;
					}
				}else{
					// With one wheel down and no pressed jump, a strong torque swings the lifted
					// wheel back to the ground.
					if(mJumpReason==1){
						
					}else if(!mFrontWc.isGrounded){
						mTorque = mConstTorque*30;
					}else if(!mBackWc.isGrounded){
						mTorque = -1*mConstTorque*30;
					}
				}
			}
			
			
		}
		// A disabled collider means a death has started, so the state is forced to DEAD even if
		// another branch changed it this frame.
		if(!collider.enabled && mState!=RoleState.DEAD){
			setState(RoleState.DEAD);
		}
		CheckRoleDead();
		CheckOverPoint();
	}

	void DealGoldCoin( Collider obj ) {
		
		// The collection time kept on Coin debounces pickups: an item counts again only after 0.5
		// s. A coin adds to both the global gold total and the level count, and shows a popup 100
		// up and right.
		float collTime = obj.gameObject.GetComponent<Coin>().GetCollTime();
		if (Time.time - collTime>0.5f)
		{
			GameObject CoinObj = obj.gameObject;
			exSpriteAnimation Ani = CoinObj.GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "EatCoin" );	
			
			GlobalScript.AddGoldCoin(1);
			
			mLevelData.mCoin++;
			if(bSound==1)
				AudiEatSource.Play();
			obj.gameObject.GetComponent<Coin>().SetCollTime();
			
			GameObject ANum = GameObject.Instantiate(ANumOne) as GameObject;
			ANum.transform.position = new Vector3(obj.transform.position.x+100,obj.transform.position.y+100,ANum.transform.position.z); 
			
		}
	}
	
	void DealGoldCup( Collider obj ) {
		
		// Works like DealGoldCoin but leaves the global gold total alone. Each cup is worth 500 in
		// getScore.
		float collTime = obj.gameObject.GetComponent<Coin>().GetCollTime();
		if (Time.time - collTime>0.5f)
		{
			GameObject CoinObj = obj.gameObject;
			exSpriteAnimation Ani = CoinObj.GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "EatCoin" );	
			
			mLevelData.mCup++;
			if(bSound==1)
				AudiEatSource.Play();
			obj.gameObject.GetComponent<Coin>().SetCollTime();
			
			GameObject ANum = GameObject.Instantiate(ANumFive) as GameObject;
			ANum.transform.position = new Vector3(obj.transform.position.x+100,obj.transform.position.y+100,ANum.transform.position.z); 
			
		}
	}
	
	
	void OnTriggerEnter( Collider obj ) {
		// Pickups are matched by a substring of the object name, so renamed prefabs stop counting.
		if( obj.gameObject.name.IndexOf( "GoldCoin" ) >= 0 ) {	
			DealGoldCoin(obj);
		}
		if( obj.gameObject.name.IndexOf( "CupPre" ) >= 0 ) {	
			DealGoldCup(obj);
		}
		if( obj.gameObject.name.IndexOf( "JumpIntroTrigger" ) >= 0 && getState()==RoleState.RUN) {	
			DisplayJumpIntro();
		}
	}
	
	void ClearPreOb()
	{
		GameObject obman = GameObject.Find("ObMan");
		int childCount = obman.transform.GetChildCount ();
		// Destroys the children of "ObMan" from the last index down; this runs on each respawn.
		for (int i = childCount - 1; i>=0; --i)
		{
			DestroyObject(obman.transform.GetChild (i).gameObject);
		}
		
	}

	void OnCollisionEnter (Collision obj ) {
		// Hitting an object named with "Rock" kills the rider. The collider check makes this run
		// only once per death.
		if(obj.gameObject.name.IndexOf("Coder")>=0){
			if(bSound==1)
				AudiLandSource.Play();
		}
		if(obj.gameObject.name.IndexOf("Rock")>=0){
			if(collider.enabled){
				if(bSound==1)
					AudiDeadSource.Play();
				setState(RoleState.DEAD);
				// With both wheels and the collider disabled, the body stops resting on the ground
				// and falls until CheckRoleDead sees it below the view.
				mBackWc.enabled = false;
				mFrontWc.enabled = false;
				DeadPos.x = transform.position.x;
				DeadPos.y = transform.position.y;
				DeadPos.z = transform.position.z;
				rigidbody.centerOfMass = new Vector3(0,0,0);
				collider.enabled = false;
			}
		}
	}
	
	void CheckRoleDead()
	{
		if(mState==RoleState.DEADOVER){
			return;
		}
		bool mbDeadOver=false;
		if(camera==null){
			camera = GameObject.Find("Main Camera");
			CameraScript = (SkaterCamera)camera.GetComponent(typeof(SkaterCamera));
		}
		if(mState==RoleState.DEAD){
			// The kill line is 50 above the bottom of the camera view. For example, camera y 300
			// and pixel height 640 give 300-320+50 = 30.
			float mS = camera.transform.position.y-(camera.camera.pixelHeight/2)+50;
			
			if(transform.position.y<mS){
				setState(RoleState.DEADOVER);
				mbDeadOver = true;
			}
		}
		if(mbDeadOver){
			// Starting from 5 lives, the rider respawns four times, and the fifth death saves with
			// state 1 and loads "over".
			mLifeCount--;
			
			if(mLifeCount>0){
				setState(RoleState.START);
				
				rigidbody.centerOfMass = new Vector3(0,-60,0);
				collider.enabled = true;
				rigidbody.velocity = new Vector3(0,0,0);
				rigidbody.angularVelocity = new Vector3(0,0,0);
				rigidbody.isKinematic = true;
				Vector3 mPos = FindCheckPoint(DeadPos);
				// Respawns at the last checkpoint behind DeadPos, frozen in START until the next
				// press.
				transform.position = new Vector3(mPos.x,mPos.y,mPos.z);
				transform.rotation = new Quaternion(0,0,0,0);
				mBackWc.enabled = true;
				mFrontWc.enabled = true;
				exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
				Ani.Stop();
				Ani.Play( "RideIdle" );
				mClipName = "RideIdle";
				mActionState = RoleAction.IDLE;
				
				ClearPreOb();
				
			}else{
				SaveOverData(1);
				CameraScript.DisplayAd(false);
				
				Application.LoadLevel("over");
			}
			
		}
	}
	
	void FixedUpdate () {
		// NowAdd pushes along the rider's own x axis. The extra 100000 of downforce presses along
		// the bike's down axis when both wheels are grounded, and straight down otherwise.
		rigidbody.AddRelativeForce(Vector3.right*NowAdd);
		
		if(mFrontWc.isGrounded && mBackWc.isGrounded) {
			rigidbody.AddRelativeForce(Vector3.down*(NowDownForce+100000));
		}else{
			rigidbody.AddForce(Vector3.down*(NowDownForce+100000));
		}
		if(mState==RoleState.DEAD){
			
			// A dead rider spins with a fixed torque of mConstTorque*6000.
			rigidbody.AddRelativeTorque(Vector3.forward*(mConstTorque*6000));
		}else{
			rigidbody.AddRelativeTorque(Vector3.forward*mTorque);
		}
		
	}
	
	void PlayCe()
	{		
		// Each Play method restarts one clip and records its name in mClipName for the landing
		// check in Update.
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Ce" );
		mClipName = "Ef_Ce";
		
	}
	
	void PlayHand()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Hand" );
		mClipName = "Ef_Hand";
		
	}
	
	void PlayFront()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Front" );
		mClipName = "Ef_Front";
		
	}
	
	void PlayBackh()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Backh" );
		mClipName = "Ef_Backh";
		
	}
	
	void PlayBack()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Back" );
		mClipName = "Ef_Back";
		
	}
	
	
	void PlayZhuanb()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Zhuanb" );
		mClipName = "Ef_Zhuanb";
		
	}
	
	void PlayZhuanr()
	{		
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Zhuanr" );
		mClipName = "Ef_Zhuanr";
		
	}
	
	void PlayRotateb()
	{
		exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
		Ani.Stop();
		Ani.Play( "Ef_Rotateb" );
		mClipName = "Ef_Rotateb";
	}
	
	void RotatebOver()
	{
		// The *Over handlers below all end a clip the same way, by calling ForceOver.
		ForceOver();
	}
	
	void ZhuanrOVer()
	{
		ForceOver();
	}
	
	void ZhuanbOver()
	{
		ForceOver();
	}
	
	void BackOver()
	{
		ForceOver();
	}
	
	void BackhOver()
	{
		ForceOver();
	}
	
	void FrontOver()
	{
		ForceOver();
	}
	
	void HandOver()
	{
		ForceOver();
	}
	
	void CeOVer()
	{
		ForceOver();
	}
	
	void Num1Mid()
	{
		// Adds a 100-point trick bonus and shows its popup 50 to the right of and 120 above the
		// rider.
		GameObject ANum = GameObject.Instantiate(ANumOne) as GameObject;
		ANum.transform.position = new Vector3(transform.position.x+50,transform.position.y+120,ANum.transform.position.z); 
		
		EffectScore+=100;
	}
	
	void Num2Mid()
	{
		// Adds a 300-point trick bonus with its own popup.
		GameObject ANum = GameObject.Instantiate(ANumThree) as GameObject;
		ANum.transform.position = new Vector3(transform.position.x+50,transform.position.y+120,ANum.transform.position.z); 
		
		EffectScore+=300;
	}
	
	void RewardOver()
	{
		// Acts only after the finish. GAMELEAVE makes the next Update save with state 2 and load
		// "over".
		if(mState==RoleState.GAMEOVER){
			exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "RideIdle" );
			
			setState(RoleState.GAMELEAVE);
			
		}
		
	}
	
	void ForceOver()
	{
		// Once the boost window has closed, or while the body is frozen, the rider returns to
		// idle. Otherwise pedaling goes on, and dust shows while running faster than 100 with a
		// tilt between 320 and 40 degrees.
		if( (Time.time-mStartTime>mAddTime) || rigidbody.isKinematic ) {
			 	exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
				Ani.Stop();
				Ani.Play( "RideIdle" );
				mClipName = "RideIdle";
				mActionState = RoleAction.IDLE;
				mForceCircle=0;
		} else {
			
			if(bSound==1)
				AudiPressSource.Play();
			//Role
			exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
			Ani.Stop();
			Ani.Play( "RideForce" );
			//Role Dust
			if(mState==RoleState.RUN){
				if(rigidbody.velocity.x > 100){
					if((transform.eulerAngles.z<40 && transform.eulerAngles.z>=0) || (transform.eulerAngles.z>320 && transform.eulerAngles.z<=360)){
						mDustScript.Play("Dust");
					}
				}
			}
		}
	}
	
	
	
	void BtnFore() {
		// The first press releases the frozen rider into RUN and then falls through to the RUN
		// branch, so the same press also starts pedaling.
		if(getState()==RoleState.START){
			if(rigidbody.isKinematic){
				rigidbody.isKinematic = false;
				rigidbody.centerOfMass = new Vector3(0,-60,0);
				rigidbody.velocity = new Vector3(0,0,0);
				rigidbody.angularVelocity = new Vector3(0,0,0);
				rigidbody.WakeUp();
				setState(RoleState.RUN);
			}
			if(mLevel==1)//教学
				if(goSpeed.active)
					goSpeed.active = false;
			
		}
		if(getState()==RoleState.RUN){
			if(mActionState == RoleAction.IDLE) {
				exSpriteAnimation Ani = GetComponent<exSpriteAnimation>();
				Ani.Stop();
				Ani.Play( "RideForce" );
				mClipName = "RideForce";
				
				mActionState = RoleAction.FORCE;
				mStartTime = Time.time;
				mForceCircle = 1;
			} else {
				// Pressing again while pedaling only extends the 2 s boost window.
				mStartTime = Time.time;
			}
		}
	}
	
	void BtmJump() {
		// Jumps are ignored past the finish line.
		if(transform.position.x>OverPos.transform.position.x){
			
		}else{
		if(getState()==RoleState.START){
			
			if(rigidbody.isKinematic){
				rigidbody.isKinematic = false;
				rigidbody.centerOfMass = new Vector3(0,-60,0);
				rigidbody.velocity = new Vector3(0,0,0);
				rigidbody.angularVelocity = new Vector3(0,0,0);
				rigidbody.WakeUp();
				setState(RoleState.RUN);
				
				if(bSound==1)
					AudiJumpSource.Play();
				// On the start press the velocity was just zeroed, so the jump sets vy to 600.
				mJumpReason = 1;
				if(rigidbody.velocity.y<0)
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,600,0);
				else
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+600,0);
			}
			
		}else if(mState != RoleState.DEAD && mState != RoleState.DEADOVER && mState != RoleState.GAMEOVER && mState != RoleState.GAMELEAVE ){
			//school
			if(mLevel==1)
				if(goJump.active){
					goJump.active = false;
					rigidbody.isKinematic = false;
					
					
					// The tutorial jump restores the saved motion plus 600 upward, capped at 800.
					// For example, a saved vy of 350 gives 800, and a saved vy of -100 gives 500.
					if(saveVelocity.y+600>800)
					rigidbody.velocity = new Vector3(saveVelocity.x,800,0);
					else
					rigidbody.velocity = new Vector3(saveVelocity.x,saveVelocity.y+600,0);
					
					
					
					rigidbody.angularVelocity = saveAngularVelocity;
					rigidbody.WakeUp();
					if(!bSelf){
						PressJumpTime = Time.time;	
						bSelf = true;
					}
					
					return;
				}
				
		// A normal jump needs at least one wheel down. A falling rider gets vy 600, and a rising
		// one gets 600 added.
		if(mFrontWc.isGrounded || mBackWc.isGrounded){
			if(bSound==1)
				AudiJumpSource.Play();
						mJumpReason = 1;
						if(rigidbody.velocity.y<0)
							rigidbody.velocity = new Vector3(rigidbody.velocity.x,600,0);
						else
							rigidbody.velocity = new Vector3(rigidbody.velocity.x,rigidbody.velocity.y+600,0);
						
					
		}
			
		}
		}
	}
	
}
