/*
 * Keeps the camera following the rider, draws the in-game HUD with Unity's immediate-mode GUI, and
 * runs the pause menu. It also calls Java activity methods through JNI to show ads and a rating
 * dialog. Start attaches the JNI thread and caches global references to the current activity and a
 * game activity class. Every JNI helper needs those references, and OnDestroy releases them.
 * Update and OnGUI share mGameState: Escape or the Pause button sets PAUSE, and only Start or the
 * resume button sets RUN.
 */
using System;
using UnityEngine;

public class SkaterCamera : MonoBehaviour
{
	/// <summary>
	/// While PAUSE holds, OnGUI hides the fire and jump controls and draws the pause menu on top.
	/// </summary>
	public enum GameState
	{
		RUN,
		PAUSE
	}

	public GUISkin mGUISkin;
	public Camera cam;
	bool bDisplay;
	float mStartDisTime;
	float mDisTime = 10.0f;
	float mDisableTime = 15.0f;
	GameObject mRole;
	bool bfire;
	bool bjump;

	bool bEnableMultiTouch;
	/// <summary>
	/// Gives edge detection for the multi-touch jump zone, so a held touch sends BtmJump once and
	/// must be released before it can send it again.
	/// </summary>
	bool mJumpState;

	/// <summary>
	/// The x of SkaterScript.pos1 at Start, not the role's own x, so distances are measured from
	/// that marker.
	/// </summary>
	float mStartPos;
	bool bCall;

	//金币数
	int mGoldCount = 78;

	RidderGlobalVar GlobalScript;
	AudioSource audio;
	SkaterControl SkaterScript;
	
	public GameState mGameState;
	Vector3 saveVelocity;
	Vector3 saveAngularVelocity;

	/// <summary>
	/// Both are JNI global references made in InitAndroidCall, so they stay valid across frames
	/// until OnDestroy deletes them.
	/// </summary>
	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;


	/// <summary>
	/// InitAndroidCall must run before CallPlayAd, because every JNI helper reads the class and
	/// activity references it fills. A scene without "GlobalOb" or "Role" throws here.
	/// </summary>
	void Start() {
		AndroidJNI.AttachCurrentThread ();

		InitAndroidCall ();
		CallPlayAd (false, false);

		mStartDisTime = Time.time;
		
		GameObject gameObj = GameObject.Find("GlobalOb");
		audio = gameObj.GetComponent<AudioSource>();
		GlobalScript = (RidderGlobalVar)gameObj.GetComponent(typeof(RidderGlobalVar));
		GlobalScript.Init();

		GlobalScript.StopSelBg();

		GlobalScript.ClearGoldCoin();

		mRole = GameObject.Find("Role");
		SkaterScript = (SkaterControl)mRole.GetComponent(typeof(SkaterControl));
		mStartPos = SkaterScript.pos1.transform.position.x;
		mGameState = GameState.RUN;
	}


	/// <summary>
	/// Scene changes from the pause menu destroy this object. That restarts the selection music
	/// when the music flag is 1, undoing StopSelBg in Start, and frees the JNI references.
	/// </summary>
	void OnDestroy()
	{
		if(GlobalScript.GetMusic() == 1) {
			GlobalScript.PlaySelbg();
		}
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}

	/*
	 * bool:denos 加显示广告 true-显示 false-不显示
	 */
	public void DisplayAd(bool bdis) {
		// The method ID is looked up on every call. The signature (Z)V means one boolean argument
		// and no return value.
		IntPtr mymethod = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"SetAd","(Z)V");
		//--判断对象是否是类类型
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			//--构造参数 jvalue是一个结构体
			jvalue[] parameters = new jvalue[1];
			parameters[0].z = bdis;
			//-- 使用得到的方法和构造的参数调用方法
			AndroidJNI.CallVoidMethod(obj_Activity,mymethod,parameters);
		}
	}

	public void CallPlayPauseAd()
	{	
		IntPtr mymethod = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"PlayPauseAd","(I)V");
		//--判断对象是否是类类型
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			//--构造参数 jvalue是一个结构体
			jvalue[] parameters = new jvalue[1];
			// The integer argument is 270 times GetHbili, truncated; for example, 1.5 gives 405.
			parameters[0].i = (int)(270.0f * GlobalScript.GetHbili());
			//-- 使用得到的方法和构造的参数调用方法
			AndroidJNI.CallVoidMethod(obj_Activity,mymethod,parameters);
		}
	}

	/*
     * bool bload:false - 不加载 true-加载 bool bvisible-false 虽有东西不显示 true-显示所有东西
     */
    void CallPlayAd(bool bload,bool bvisible)
    {
		// Takes two booleans; Start passes false for both.
		IntPtr mymethod = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"PlayGameAd","(ZZ)V");
		//--判断对象是否是类类型
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass))
		{
			//--构造参数 jvalue是一个结构体
			jvalue[] parameters = new jvalue[2];
			parameters[0].z = bload;
			parameters[1].z = bvisible;
			//-- 使用得到的方法和构造的参数调用方法
			AndroidJNI.CallVoidMethod(obj_Activity,mymethod,parameters);
		}
    }

    void CallSetActivity() {
		IntPtr mymethod = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass,"SetActivty","()V");
		//--判断对象是否是类类型
		if(AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
		{
			//--构造参数 jvalue是一个结构体
	       jvalue[] parameters =new jvalue[1];
	       AndroidJNI.CallVoidMethod(obj_Activity, mymethod, parameters);
		}
	}

	/// <summary>
	/// Returns false when the instance check fails, otherwise whatever the Java method returns.
	/// </summary>
	bool ShowRateDlg(int Score)
    {
        bool b = false;
		IntPtr mymethod = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");
		//--判断对象是否是类类型
		if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)) {
			//--构造参数 jvalue是一个结构体
			jvalue[] parameters = new jvalue[1];
			parameters[0].i = Score;
			//-- 使用得到的方法和构造的参数调用方法
			b = AndroidJNI.CallBooleanMethod (obj_Activity, mymethod, parameters);
		} 
		return b;
    }

    //初始化Activity对象
    void InitAndroidCall()
    {
		////--使用UnityPlayer类来获取对应于Java类的class对象
		IntPtr classUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		////--使用这个class对象来获取静态变量的 ID 
		IntPtr fieldIDcurrentActivity = AndroidJNI.GetStaticFieldID(classUnityPlayer, "currentActivity", "Landroid/app/Activity;");
		////--获取静态变量的值
		obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(classUnityPlayer, fieldIDcurrentActivity));
		// FindClass yields a local reference, so it is wrapped in NewGlobalRef to outlive this
		// call.
		cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass ("com/eltania/game/bmxriderhero/UnityActive"));

    }
	
	/// <summary>
	/// Escape on Android repeats the Pause button's steps. It has no check for an existing pause,
	/// so each press replays the sound and the pause-ad call.
	/// </summary>
	void Update () {
		//退出
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
				if(GlobalScript.GetSound() == 1) {
					audio.Play();
				}
				SkaterScript.SetPause();
				mGameState = GameState.PAUSE;
				CallPlayPauseAd ();

				bCall = false;
		} 


		// While the rider is dead, only x follows and the camera keeps its height. Otherwise y
		// sits 25.29421 above the role.
		if (SkaterScript.getState () == SkaterControl.RoleState.DEAD || SkaterScript.getState () == SkaterControl.RoleState.DEADOVER) {
			// Screen.width/4 is integer division added as a world offset; a width of 1280 gives
			// +320.
			transform.position = new Vector3 (mRole.transform.position.x + Screen.width/4, transform.position.y, transform.position.z);
		} else {
			transform.position = new Vector3 (mRole.transform.position.x + Screen.width/4, mRole.transform.position.y + 25.29421f, transform.position.z);
		}
	}

	void DisplayCupAndHeart() { 
		int lx = (int)(475 * GlobalScript.GetWbili());
		int ly = (int)(25 * GlobalScript.GetHbili());
		int lw = (int)(55 * GlobalScript.GetWbili());
		int lh = (int)(45 * GlobalScript.GetHbili());
		GUI.Label(new Rect(lx, ly, lw, lh), "", "Li_Small");
		lx = (int)(653 * GlobalScript.GetWbili());

		GUI.Label(new Rect(lx, ly, lw, lh), "", "SmallCoin");
		int lthe = ly;

		SelectLev.LevleData SleData = SkaterScript.mLevelData;

		lx = (int)(537 * GlobalScript.GetWbili());
		ly = lthe + (int)(15 * GlobalScript.GetHbili());
		lw = (int)(16 * GlobalScript.GetWbili());
		lh = (int)(19 * GlobalScript.GetHbili());
		// i runs 1 then 0, drawing tens then units. For mCup 37, i=1 gives 37/10=3 (style Num23)
		// at lx, and i=0 gives 7 at lx+lw. Values above 99 show only their last two digits.
		for(int i=1;i>=0;i--) {
			int quotient = SleData.mCup / (int)Math.Pow(10,i);
			GUI.Label(new Rect(lx + (1-i)*lw, ly, lw, lh), "", 
			          ("Num2" + quotient%10));
		}

		// A separator style sits between the collected and total cup counts.
		lx = (int)(569 * GlobalScript.GetWbili());
		

		GUI.Label(new Rect(lx, ly, lw, lh), "", 
		          "numx");
		
		lx = (int)(585 * GlobalScript.GetWbili());
		for(int i=1;i>=0;i--) {
			int quotient = SleData.mTCup / (int)Math.Pow(10,i);
			GUI.Label(new Rect(lx + (1-i)*lw, ly, lw, lh), "", 
			          ("Num2" + quotient%10));
		}
		
		lx = (int)(715 * GlobalScript.GetWbili());
		ly = lthe + (int)(15 * GlobalScript.GetHbili());
		lw = (int)(16 * GlobalScript.GetWbili());
		lh = (int)(19 * GlobalScript.GetHbili());		
		GUI.Label(new Rect(lx, ly, lw, lh), "", 
		          "numy");
		lx = (int)(731 * GlobalScript.GetWbili());
		// The life count is appended whole to the style name, so it is drawn as one glyph.
		GUI.Label(new Rect(lx, ly, lw, lh), "", 
		          ("Num2" + SkaterScript.mLifeCount));
		
	}

	/// <summary>
	/// Draws the level progress bar. Each marker's x is lx plus its share of the total distance
	/// times lw. The float cast avoids integer division: a checkpoint at 500 of 2000 lands at
	/// lx+0.25*lw.
	/// </summary>
	void DealLiChen(int Dis) {
		int lx = (int)(250 * GlobalScript.GetWbili());
		int ly = (int)(433 * GlobalScript.GetHbili());
		int lw = (int)(335 * GlobalScript.GetWbili());
		int lh = (int)(30 * GlobalScript.GetHbili());
		GUI.Label(new Rect(lx, ly, lw, lh), "", 
		          "Li_Pannel");
		
		int ipr = SkaterScript.GetCheckCount();
		int itp = SkaterScript.mTotalDis;
		lw = (int)(310 * GlobalScript.GetWbili());
		ly = (int)(451 * GlobalScript.GetHbili());
		int lw1 = (int)(12 * GlobalScript.GetWbili());
		int lh1 = (int)(12 * GlobalScript.GetHbili());
		// Checkpoint markers start at index 2 and run through GetCheckCount inclusive.
		for(int i=2;i<=ipr;i++) {
			GUI.Label(new Rect(lx+(float)SkaterScript.GetDisCheck(i)/itp*lw, ly, lw1, lh1), "", 
			          "Li_Mid");
		}


		ly = (int)(441 * GlobalScript.GetHbili());
		int lw2 = (int)(27 * GlobalScript.GetWbili());
		int lh2 = (int)(33 * GlobalScript.GetHbili());
		// The rider marker uses the same fraction, with the current distance passed in by OnGUI.
		GUI.Label(new Rect(lx+(float)Dis/itp*lw, ly, lw2, lh2), "", 
		          "Li_Dis");
	}

	public int GetDis() {
		// The cast truncates toward zero, so a rider behind mStartPos gets a negative distance.
		return (int)(mRole.transform.position.x - mStartPos);
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, once per GUI event. SetDistance and the
	/// multi-touch SendMessage calls therefore run on each call.
	/// </summary>
	void OnGUI() {
		GUI.skin = mGUISkin;

		// Both x and width are scaled by GetHbili, giving a 90-unit square at the top-left corner.
		if(GUI.Button(new Rect(0*GlobalScript.GetHbili() , 0*GlobalScript.GetHbili(), 90*GlobalScript.GetHbili(), 90*GlobalScript.GetHbili()), "", 
		              "Pause"))
		{
			if(GlobalScript.GetSound() == 1) {
				audio.Play();
			}
			SkaterScript.SetPause();
			mGameState = GameState.PAUSE;
			CallPlayPauseAd ();

			bCall = false;
		}

		// Face states 0 to 3 choose a style; any other value draws no face.
		int state = SkaterScript.GetFaceState();
		if(state == 0) {
			//正常脸
			GUI.Label(new Rect(80* GlobalScript.GetHbili(), 0, 75 * GlobalScript.GetHbili()
			                   , 85* GlobalScript.GetHbili()), "", 
			          "NormalFace");
		} else if(state == 1) {
			//开心脸
			GUI.Label(new Rect(80* GlobalScript.GetHbili(), 0, 75 * GlobalScript.GetHbili()
			                   , 85* GlobalScript.GetHbili()), "", 
			          "HappyFace");
		} else if(state == 2) {
			//生气脸
			GUI.Label(new Rect(80* GlobalScript.GetHbili(), 0, 75 * GlobalScript.GetHbili()
			                   , 85* GlobalScript.GetHbili()), "", 
			          "AngryFace");
		} else if(state == 3) {
			//伤心脸
			GUI.Label(new Rect(80* GlobalScript.GetHbili(), 0, 75 * GlobalScript.GetHbili()
			                   , 85* GlobalScript.GetHbili()), "", 
			          "SadFace");
		}

		int iScore = SkaterScript.getScore();
	
		// Passes the same value that GetDis returns.
		DealLiChen((int)(mRole.transform.position.x - mStartPos));
		
		// The distance is stored; RidderGlobalVar adds the coins to it for the score.
		GlobalScript.SetDistance(GetDis());



		float kx = 155 * GlobalScript.GetHbili();
		// Draws eight digits with leading zeros, units rightmost at kx+8*20*GetHbili. A score of
		// 1234 shows as 00001234, and only the low eight digits appear.
		for(int i=0;i<8;i++) {
			int quotient = iScore / (int)Math.Pow(10,i);
			GUI.Label(new Rect(kx + (8-i)*20 * GlobalScript.GetHbili(), (10+16)* GlobalScript.GetHbili(), 20* GlobalScript.GetHbili(), 26* GlobalScript.GetHbili()), "", 
			          ("Num" + quotient%10));
		}
		kx = 180 * GlobalScript.GetHbili();
		float ky = (25+35) * GlobalScript.GetHbili();

		GUI.Label(new Rect(
			kx,
			ky,
			46* GlobalScript.GetHbili(), 14* GlobalScript.GetHbili()), "", 
		          "LevelText");

		kx = 235* GlobalScript.GetHbili();
		ky = (25+35) * GlobalScript.GetHbili();
		float klw = 10 * GlobalScript.GetHbili();
		float klh = 14 * GlobalScript.GetHbili();
		bool bFind = false;
		// Prints the level without leading zeros. bFind turns on at the first nonzero quotient,
		// and i==0 always draws, so 0 shows as "0". For mLevel 12, i=3 and i=2 skip; i=1 draws 1,
		// and i=0 gives 12%10=2.
		for(int i=3;i>=0;i--) {
			int ii = SkaterScript.mLevel / (int)Math.Pow(10,i);
			if(!bFind && ii!=0) {
				bFind = true;
			}
			if(ii != 0 || bFind || i== 0) {
				GUI.Label(new Rect(kx, ky, klw, klh), "", 
				          ("Num3"+ii%10));
				kx += klw;
							       }
			
		}
		DisplayCupAndHeart();

		// Without multi-touch, ordinary GUI buttons send the actions on click. With multi-touch,
		// raw touches are hit-tested against screen zones, so fire and jump can be held at once.
		if (!Input.multiTouchEnabled) {
			if ( mGameState != GameState.PAUSE) {
				//开火
				if(GUI.Button(new Rect(Screen.width/14 , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "fire"))
				{
					mRole.SendMessage ("BtnFore");
				}

				//跳跃
				if(GUI.Button(new Rect(Screen.width*13/14 - 130 * GlobalScript.GetHbili() , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "jump"))
				{
					mRole.SendMessage ("BtmJump");
				}
				
			}
		} else {
			if ( mGameState != GameState.PAUSE) {
			
				bfire = false;
				bjump = false;
				foreach(Touch iTouch in Input.touches) {
					
					Vector2 pos =iTouch.position;
					// Touch y counts from the bottom and GUI y from the top, so y is flipped
					// before the zone tests.
					float wposy = Screen.height - pos.y;
					
					
					// The fire zone spans x from 1/14 to 6/14 of the width and the lower 8/14 of
					// the height. Both zones are larger than the drawn 130-unit graphics.
					if(pos.x >= Screen.width /14 && pos.x <= Screen.width*6/14 &&  wposy >= Screen.height*6/14 && wposy <= Screen.height) {
						bfire = true;
					}
					
					// The jump zone spans x from 8/14 of the width to the right edge and the
					// bottom third of the height.
					if(pos.x >= Screen.width *8/14 && pos.x <= Screen.width &&  wposy >= Screen.height*2/3 && wposy <= Screen.height) {
						bjump = true;
					}
					
				}
				
				
				if(bfire) {
					//开火
					GUI.Label(new Rect(Screen.width/14 , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "FireDown");
					// Fire has no edge detection, so it is sent on every OnGUI call while touched.
					mRole.SendMessage ("BtnFore");
				} else {
					
					GUI.Label(new Rect(Screen.width/14 , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "FireUp");	
				}
				
				
				if(bjump) {
					//跳跃
					GUI.Label(new Rect(Screen.width*13/14 - 130 * GlobalScript.GetHbili() , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "JumpDown");
					if(!mJumpState) {
						mRole.SendMessage ("BtmJump");
						mJumpState = true;
					}
				} else {
					mJumpState = false;
					GUI.Label(new Rect(Screen.width*13/14 - 130 * GlobalScript.GetHbili() , Screen.height - (190-55) * GlobalScript.GetHbili(), 130* GlobalScript.GetHbili(), 130* GlobalScript.GetHbili()), "", "JumpUP");
				}
				
			}
		}
			
			
		if(mGameState == GameState.PAUSE)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height),"", "PauseBg");
			GUI.Label(new Rect(Screen.width/2 - 100 * GlobalScript.GetHbili(), (100+10) * GlobalScript.GetHbili(), 
			                   200 * GlobalScript.GetHbili(), 70 * GlobalScript.GetHbili()), "", "PauseTitle");
			//重玩
			if(GUI.Button(new Rect(Screen.width/2 - 70 * GlobalScript.GetHbili() , (200+10) * GlobalScript.GetHbili(), 140* GlobalScript.GetHbili(), 43* GlobalScript.GetHbili()), "", "PauseReplay"))
			{
				if(GlobalScript.GetSound() == 1) {
					audio.Play();
				}

				DisplayAd(false);
				
				// Stores "Level" plus mLevel-1 under the PlayerPrefs key, then loads LoadAy; level
				// 5 stores "Level4".
				int ilevel = SkaterScript.mLevel-1;
				PlayerPrefs.SetString("BmxDrodDataLevelLoadCur", "Level" + ilevel);
				Application.LoadLevel("LoadAy");
			}
				
			//退出
			if(GUI.Button(new Rect(Screen.width/2 - 220 * GlobalScript.GetHbili(), (200+10) * GlobalScript.GetHbili(), 140* GlobalScript.GetHbili(), 43* GlobalScript.GetHbili() ), "", "PauseQuit"))
			{
				if(GlobalScript.GetSound() == 1) {
					audio.Play();
				}
				DisplayAd(false);
				
				Application.LoadLevel("SelLevel");
				
				
			}
			//返回
			if(GUI.Button(new Rect(Screen.width/2 + 80 * GlobalScript.GetHbili() , (200+10) * GlobalScript.GetHbili(), 140* GlobalScript.GetHbili(), 43* GlobalScript.GetHbili()), "", "PauseResume"))
			{
				if(GlobalScript.GetSound() == 1) {
					audio.Play();
				}

				DisplayAd(false);
				// Resume is the only path back to RUN once paused.
				SkaterScript.CancelPause();
				mGameState = GameState.RUN;
				
			}
			
		}
	}
}
