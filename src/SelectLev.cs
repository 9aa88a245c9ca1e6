/*
 * Runs the level-select screen. Awake attaches JNI, stores global references to the Android
 * activity and the game's activity class, asks that class to show an ad, and finds the click sound
 * and RidderGlobalVar on "GlobalOb". Start stretches the background sprite to the screen and
 * loads, or creates, the saved records for 12 levels, unlocking the next one. OnGUI draws a 3x4
 * grid of locked or playable tiles with cup, coin and heart icons. A click starts an async scene
 * load, which hides the grid. OnDestroy releases the JNI references.
 */
using UnityEngine;

public class SelectLev : MonoBehaviour {

	//自定义皮肤
	public GUISkin mGUISkin;

	//背景
	public Texture mBg;

	//关卡图片
	public Texture[] mLevelA = new Texture[12];

	//锁
	public Texture mLock;

	//载入图片
	public Texture[] mLoad = new Texture[8];
	
	//金币
	public Texture mCoinG;
	public Texture mCoinW;

	//奖杯
	public Texture mCupG;
	public Texture mCupW;

	//心
	public Texture mHeartG;
	public Texture mHeartW;

	//载入
	private int curLoad;

	//开始关卡位置
	private int instart = 32;

	//引用主脚本
	private RidderGlobalVar GlobalScript;

	//点音乐
	private AudioSource audio;

	//结束载入
	public AsyncOperation async;

	//关卡数据
	public struct LevleData
	{
		/// <summary>
		/// Each field comes from PlayerPrefs key "BmxDrodDataLevel" + index + a suffix such as
		/// "Dis" or "TCup".
		/// </summary>
		public int mDis;
		public int mBestDis;
		public int mCoin;
		/// <summary>
		/// mTCoin and mTCup are thresholds: OnGUI shows the gold icon once mCoin or mCup reaches
		/// them.
		/// </summary>
		public int mTCoin;
		public int mCup;
		public int mTCup;
		public int mHeart;
		/// <summary>
		/// State 0 draws a lock; UpdateLevelState raises a level to 1 once the level before it is
		/// 2.
		/// </summary>
		public int mState; //0 1 2 一关有三种状态
	}
	
	//关卡数据数组
	private LevleData[] LD;

	//背景移动
	private exSprite goex;

	/// <summary>
	/// Global references created in InitAndroidCall and released in OnDestroy.
	/// </summary>
	private System.IntPtr obj_Activity;     
	    
	private System.IntPtr cls_OurAppNameActivityClass;     

	void Awake(){

		// The thread must be attached before any JNI call below.
		AndroidJNI.AttachCurrentThread();
		InitAndroidCall();

		// This uses both references, so it must follow InitAndroidCall.
		CallAdDisplay();

		// Requires a "GlobalOb" object that carries both an AudioSource, used as the click sound,
		// and RidderGlobalVar.
		GameObject GlobalOb = GameObject.Find("GlobalOb");
		audio = GlobalOb.GetComponent<AudioSource>();
		GlobalScript = (RidderGlobalVar)GlobalOb.GetComponent(typeof(RidderGlobalVar));

	}

	// Use this for initialization
	void Start () {

		GameObject SbgOb = GameObject.Find ("SelBg");
		goex = (exSprite)SbgOb.GetComponent (typeof(exSprite));
		// customSize makes the sprite use the width and height set here, so the background fills
		// the screen.
		goex.customSize = true;
		goex.height = Screen.height;
		goex.width = Screen.width;

		initLevelData ();
	}

	void InitAndroidCall()  
	{
		System.IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");     
		     
		System.IntPtr fid_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer,"currentActivity","Landroid/app/Activity;");     
		     
		// NewGlobalRef keeps the handles valid beyond this call, so later frames can use them.
		obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer,fid_activity));     
		     
		cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/eltania/game/bmxriderhero/UnityActive"));     
				    
	}     
	     
	private void CallAdDisplay()     
	{     
		System.IntPtr mid_StartSelAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartSelAd", "()V");     
		     
		// The call is made only when the activity belongs to the game's class; otherwise nothing
		// happens.
		if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){     
			jvalue[] jval = new jvalue[1];    
			jval[0].i = 0;       
			AndroidJNI.CallVoidMethod(obj_Activity, mid_StartSelAd,jval);    
		}     
	}     
	     
	private void DisplayAd(bool bdis)     
	{     
		System.IntPtr mid_SetAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "SetAd", "(Z)V");     
		     
		if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){     
			
			jvalue[] jval = new jvalue[1];    
			// z carries the boolean that matches the "(Z)V" signature.
			jval[0].z = bdis;       
			AndroidJNI.CallVoidMethod(obj_Activity, mid_SetAd,jval);    
		}     
	}     

	public void CallPlayPauseAd()     
	{     
		System.IntPtr mid_PlayPauseAd = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "PlayPauseAd", "(I)V");     
		
		if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){     
			
			jvalue[] jval = new jvalue[1];    
			// The height is scaled from 320, e.g. Hbili 1.5 sends 480.
			jval[0].i = (int)(320 * GlobalScript.GetHbili());       
			AndroidJNI.CallVoidMethod(obj_Activity, mid_PlayPauseAd,jval);    
		}     

	}     

	//评论
	private bool ShowRateDlg()
	{
		// Stays false when the activity is not of the expected class.
		bool bret = false;
		
		System.IntPtr mid_getRate = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");     
		
		if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass)){     
			
			jvalue[] jval = new jvalue[1];    
			jval[0].i = 10000;       
			bret = AndroidJNI.CallBooleanMethod(obj_Activity, mid_getRate,jval);    
		}   
		
		return bret;

	}

	//关卡数据
	void initLevelData()
	{
		// A level whose marker key "BmxDrodDataLevel" + i is missing gets default values, which
		// are also written, with TCoin and TCup set to 99.
		LD = new LevleData[12];
		for (int i = 0; i < 12; i++) {

			if (PlayerPrefs.HasKey("BmxDrodDataLevel" + i)) {
				LD[i].mDis = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "Dis");
				LD[i].mCoin = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "Coin");
				LD[i].mCup = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "Cup");
				LD[i].mHeart = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "Heart");
				LD[i].mState = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "State");
				LD[i].mTCoin = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "TCoin");
				LD[i].mTCup = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "TCup");
				LD[i].mBestDis = PlayerPrefs.GetInt("BmxDrodDataLevel" + i + "BDis");
			} else {
				LD[i].mDis = 0;
				LD[i].mCoin = 0;
				LD[i].mCup = 0;
				LD[i].mHeart = 0;
				LD[i].mState = 0;
				LD[i].mTCup = 99;
				LD[i].mTCoin = 99;
				LD[i].mBestDis = 0;
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i,1);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "Dis",0);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "Coin",0);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "Cup",0);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "Heart",0);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "State",0);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "TCoin",99);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "TCup",99);
				PlayerPrefs.SetInt("BmxDrodDataLevel" + i + "BDis",0);
			}

		}
		UpdateLevelState();

	}

	//关卡数据 更新数据
	void UpdateLevelState()
	{
		// Finds the first locked level; if all 12 are unlocked, currentLevel stays -1 and nothing
		// changes.
		int currentLevel = -1;
		for (int i = 0; i < 12; i++) {
			if(LD[i].mState == 0)
			{
				currentLevel = i;
				break;
			}
		}

		// Level 0 unlocks unconditionally. Otherwise, states [2,2,0,...] unlock index 2, while
		// [1,0,...] leave index 1 locked.
		if (currentLevel == 0) {
			LD[currentLevel].mState = 1;
			PlayerPrefs.SetInt ("BmxDrodDataLevel" + currentLevel + "State", 1);
				} else if (currentLevel > 0 && LD [currentLevel - 1].mState == 2) {
			LD[currentLevel].mState = 1;
			PlayerPrefs.SetInt ("BmxDrodDataLevel" + currentLevel + "State", 1);
				}

	}

	//载入新的关卡
	void loadLevel(int level)
	{

		if(GlobalScript.GetSound()==1)
		{
			audio.Play();
		}

		GlobalScript.StopSelBg ();
		// A non-null async makes OnGUI return early, so the grid is not drawn while the scene
		// loads.
		async = Application.LoadLevelAsync ("Level" + level);

		// The select-screen ad is hidden before the pause ad is requested.
		DisplayAd (false);
		CallPlayPauseAd ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		// DeleteGlobalRef balances the two NewGlobalRef calls in InitAndroidCall.
		DisplayAd (false);
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}

	//绘制场景
	void OnGUI()
	{

		//使用自定义皮肤
		GUI.skin = mGUISkin;

		if (Application.platform == RuntimePlatform.Android) {
			//判断是否按键“返回”按键
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				//返回退出
				//退出
				Destroy(GameObject.Find ("GlobalOb"));
				Application.LoadLevel(0);
			}
				}

		if (async != null) {
			return ;
		}

		//背景
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty,"SelBg");

		//帮助
		if (GUI.Button (new Rect (Screen.width - 165 * GlobalScript.GetWbili (), Screen.height - 80 * GlobalScript.GetHbili (), 135 * GlobalScript.GetWbili (), 50 * GlobalScript.GetHbili ()), string.Empty, "SelHelp")) {
						if (GlobalScript.GetSound () == 1) {
								audio.Play ();
						}
						Application.LoadLevel("intro");
				}

		// All sizes are reference-layout pixels scaled by Wbili or Hbili.
		float startx = 97 * GlobalScript.GetWbili ();
		float buttonwidth = 135 * GlobalScript.GetWbili ();
		float wscroll = 35 * GlobalScript.GetWbili ();
		float buttonheight = 100 * GlobalScript.GetHbili ();
		float starty = 80 * GlobalScript.GetHbili ();
		float hscroll = 4 * GlobalScript.GetHbili ();
		
		float imgwdt = 95 * GlobalScript.GetWbili ();
		float imghgt = 12 * GlobalScript.GetHbili ();
		
		float addhgt = 37 * GlobalScript.GetHbili ();
		float addhgt2 = 62 * GlobalScript.GetHbili ();
		
		float imgside = 26 * GlobalScript.GetWbili ();
		float imghgt2 = 23 * GlobalScript.GetHbili ();

		for(int j=1;j<4;j++)
		{
			// With Hbili 1, row 2 sits at y = 80 + 1 * (100 + 4) = 184.
			float posy = starty+(j-1)*(buttonheight+hscroll);
			
			for(int i=1;i<5;i++)
			{

				// The row-major index (j-1)*4+i-1 runs 0..11; for example j=2, i=3 gives 6.
				if(LD[(j-1)* 4+i-1].mState == 0)
				{
					// Locked tiles are drawn as buttons, but a click does nothing.
					if(GUI.Button(new Rect(startx+(i-1)*(buttonwidth+wscroll),posy,buttonwidth,buttonheight),mLock,"SelLevel_Bg"))
					{
					}
				}
				else
				{
					if(GUI.Button(new Rect(startx+(i-1)*(buttonwidth+wscroll),posy,buttonwidth,buttonheight),mLevelA[(j-1)* 4+i-1],"SelLevel_Bg"))
					{
						loadLevel((j-1)* 4+i-1);
					}
					
					// With the default mTCup of 99, the white cup shows until 99 cups are
					// recorded.
					if(LD[(j-1)* 4+i-1].mCup < LD[(j-1)* 4+i-1].mTCup)
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+imghgt,imgside,imghgt2),mCupW,"SelLevel_Bg");
					}
					else
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+imghgt,imgside,imghgt2),mCupG,"SelLevel_Bg");
					}
					
					if(LD[(j-1)* 4+i-1].mCoin < LD[(j-1)* 4+i-1].mTCoin)
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+addhgt,imgside,imghgt2),mCoinW,"SelLevel_Bg");
					}
					else
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+addhgt,imgside,imghgt2),mCoinG,"SelLevel_Bg");
					}
					
					// The heart turns gold at 5 or more.
					if(LD[(j-1)* 4+i-1].mHeart < 5 )
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+addhgt2,imgside,imghgt2),mHeartW,"SelLevel_Bg");
					}
					else
					{
						GUI.Label(new Rect(startx+(i-1)*(buttonwidth+wscroll)+imgwdt,posy+addhgt2,imgside,imghgt2),mHeartG,"SelLevel_Bg");
					}
				}
			}
		}  
	}
}
