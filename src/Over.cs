/*
 * Shows a level result screen. Awake binds JNI handles and calls GoGameAd, Start loads the
 * finished level's saved record from PlayerPrefs into mLD, and OnGUI draws the title, achievement
 * icons, counters, level number, distances and navigation buttons. The menu and next buttons first
 * offer a rating dialog through Java and only change scene when it returns false. Again and Next
 * write the scene name under BmxDrodDataLevelLoadCur and go through the LoadAy scene, which reads
 * it. Layout is in design units multiplied by GetWbili and GetHbili.
 */
using UnityEngine;
using LitJson;


public class Over : MonoBehaviour 
{   
	public Texture mBg;
	public GUISkin mGUISkin;
	public Texture   mlcf_cleared_title;
	public Texture   mlcf_failed_title;
	public Texture	 mlcf_icon_coin_bw;
	public Texture   mlcf_icon_coin_c;
	public Texture	 mlcf_icon_cup_bw;
	public Texture   mlcf_icon_cup_c;
	public Texture	 mlcf_icon_heart_bw; 
	public Texture   mlcf_icon_heart_c;
	public Texture   mlcf_panel_achievement;
	public Texture   mlcf_panel_score; 

	/// <summary>
	/// Digits 0 to 9 are indexed by their value; index 10 is drawn between each count and its
	/// total.
	/// </summary>
	public  Texture[]        mNum = new Texture[12];

	private int mState=1;
	/// <summary>
	/// Zero-based: one less than GetCurrentLevel, and the index used in every PlayerPrefs key here.
	/// </summary>
	private int		mLevel=0;
	private	SelectLev.LevleData 	mLD;
	
	private RidderGlobalVar gs;
	//声音素材
	private AudioSource   audio;
	
	//android api 
	private	System.IntPtr	obj_Activity;
	private	System.IntPtr	cls_OurAppNameActivityClass;
	
	// Use this for initialization
	void Awake()
	{		
		//First, we retrieve env.
     	AndroidJNI.AttachCurrentThread(); 
		// The handles must exist before CallGoAd uses them.
		InitAndroidCall();
		CallGoAd();
	}
	void Start ()
	{
		GameObject _obgl = GameObject.Find("GlobalOb"); 
		audio = _obgl.GetComponent<AudioSource>();				//全局声音控制脚本

		gs = _obgl.GetComponent<RidderGlobalVar>();
		// Example: GetCurrentLevel 3 gives mLevel 2, so the keys read are BmxDrodDataLevel2Dis,
		// BmxDrodDataLevel2Coin and so on; a missing key reads as 0.
		mLevel = gs.GetCurrentLevel()-1;			
		mLD.mDis=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"Dis");
		mLD.mCoin=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"Coin");
		mLD.mCup=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"Cup");
		mLD.mHeart=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"Heart");
		mLD.mState=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"State");
		mLD.mTCoin=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"TCoin");
		mLD.mTCup=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"TCup");
		mLD.mBestDis=PlayerPrefs.GetInt("BmxDrodDataLevel"+mLevel+"BDis");
	}
	void CallGoAd(){
		System.IntPtr GoAdID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "GoGameAd",
					"(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			jniva[0].i=0;
			AndroidJNI.CallVoidMethod(obj_Activity, GoAdID,jniva); 
		}
		else{
		}
	}	
	// UnityJavaActivityClass necessary Java functions
	void InitAndroidCall(){		
		System.IntPtr	cls_UnityPlayer=AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr	fid_activity=AndroidJNI.GetStaticFieldID(cls_UnityPlayer,"currentActivity","Landroid/app/Activity;");		
		obj_Activity=AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer,fid_activity));
		//Then configure necessary Unity stuff
		cls_OurAppNameActivityClass= AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/eltania/game/bmxriderhero/UnityActive"));
	}
	void DisplayAd(bool	bdis){
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "SetAd",
					"(Z)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			jniva[0].z=bdis;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID,jniva); 
		}
		else{
		}
	}
	/// <summary>
	/// Returns false when the activity is not that class or Java returns false; callers change
	/// scene only on false, so a true result keeps this screen up.
	/// </summary>
	bool ShowRateDlg(int Score){
		bool bres=false;
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, 
					"StartRateDlg",
					"(I)Z");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			jniva[0].i=Score;
			bres=AndroidJNI.CallBooleanMethod(obj_Activity, methodID,jniva);
		}
		else{
		}	
		return bres;
	}

	/// <summary>
	/// SetAd(false) must go out before the references it uses are deleted.
	/// </summary>
	void OnDestroy(){
		DisplayAd(false);
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Runs on every GUI event, so all rectangles are recomputed from the current GetWbili and
	/// GetHbili.
	/// </summary>
	void OnGUI() { 
	
		
		//--------设置默认皮肤-----------
		GUI.skin = mGUISkin;
		GUI.Box(new Rect (0, 0, Screen.width, Screen.height), string.Empty, "GameOVer");	
	
	//------------顶部标题部分----------------
		float _x=117*gs.GetWbili();
		float	_y=12*gs.GetHbili();
		float	_w=600*gs.GetWbili();
		float	_h=60*gs.GetHbili();
		// State 1 shows the failed title and 2 the cleared title; any other value draws none.
		if(mLD.mState==1){
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_failed_title, "SelLevel_Bg");
 		}	
		else if(mLD.mState==2){
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_cleared_title, "SelLevel_Bg");	
		}

	//-------------------杯子 & 星星 & 心------------
		_x=35*gs.GetWbili();
		_y=76*gs.GetHbili();
		_w=465*gs.GetWbili();
		_h=215*gs.GetHbili();
		GUI.Box(new Rect (_x,_y, _w,_h), mlcf_panel_achievement, "SelLevel_Bg");	
	
//.............杯子
		_x=77*gs.GetWbili();
		_y=146*gs.GetHbili();
		_w=85*gs.GetWbili();
		_h=75*gs.GetHbili();
		// The cup icon is coloured only when the cups taken equal the level total.
		if(mLD.mCup==mLD.mTCup)
		GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_cup_c, "SelLevel_Bg");	
		else
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_cup_bw, "SelLevel_Bg");	//杯子框架		
			
		_x=110*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();			
		GUI.Box(new Rect (_x,_y, _w,_h), mNum[10], "SelLevel_Bg");	
			
		_x=78*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		// Two fixed digits: i=1 gives tens and i=0 units, each taken mod 10; mCup 7 draws 0 and 7,
		// and 123 draws only 2 and 3.
		for(int i=1;i>=0;i--){
			int _num=mLD.mCup/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(1-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}		
		_x=126*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		for(int i=1;i>=0;i--){
			int _num=mLD.mTCup/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(1-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}
		
//.............星星
		_x=226*gs.GetWbili();
		_y=146*gs.GetHbili();
		_w=85*gs.GetWbili();
		_h=75*gs.GetHbili();		
		if(mLD.mCoin==mLD.mTCoin)
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_coin_c, "SelLevel_Bg");	//星星框架
		else
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_coin_bw, "SelLevel_Bg");	//星星框架		
		
		
		
		_x=260*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();			
		GUI.Box(new Rect (_x,_y, _w,_h), mNum[10], "SelLevel_Bg");	
			
		_x=212*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		// Three fixed digits with the same scheme: mCoin 45 draws 0, 4 and 5.
		for(int i=2;i>=0;i--){
			int _num=mLD.mCoin/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(2-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}		
		_x=276*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		for(int i=2;i>=0;i--){
			int _num=mLD.mTCoin/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(2-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}
		
//.............心
		_x=368*gs.GetWbili();
		_y=146*gs.GetHbili();
		_w=85*gs.GetWbili();
		_h=75*gs.GetHbili();		
		// Hearts are compared with a fixed 5, and the total beside them is drawn from the constant
		// 5 as 0 and 5.
		if(mLD.mHeart==5)
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_heart_c, "SelLevel_Bg");	//心框架
		else
			GUI.Box(new Rect (_x,_y, _w,_h), mlcf_icon_heart_bw, "SelLevel_Bg");	//心框架
	
		
		
		_x=405*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();			
		GUI.Box(new Rect (_x,_y, _w,_h), mNum[10], "SelLevel_Bg");	
			
		_x=373*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		for(int i=1;i>=0;i--){
			int _num=mLD.mHeart/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(1-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}		
		_x=421*gs.GetWbili();
		_y=235*gs.GetHbili();
		_w=16*gs.GetWbili();
		_h=19*gs.GetHbili();
		for(int i=1;i>=0;i--){
			int _num=5/(int)System.Math.Pow(10,i);
			GUI.Label(new Rect (_x+(1-i)*_w,_y, _w,_h), mNum[_num%10], "SelLevel_Bg");	//数字处理
		}
		
		
		
	//-------距离-----			
		_x=505*gs.GetWbili();
		_y=76*gs.GetHbili();
		_w=310*gs.GetWbili();
		_h=215*gs.GetHbili();
		GUI.Box(new Rect (_x,_y, _w,_h), mlcf_panel_score, "SelLevel_Bg");	
		
		_x=685*gs.GetWbili();
		_y=0*gs.GetHbili();
		_w=130*gs.GetWbili();
		_h=55*gs.GetHbili();
		GUI.Box(new Rect (_x,_y, _w,_h), "", "LevelPannel");	
			
		_x=715*gs.GetWbili();
		_y=15*gs.GetHbili();
		_w=46*gs.GetWbili();
		_h=14*gs.GetHbili();	
		GUI.Label(new Rect (_x,_y, _w,_h), "", "LevelText");	//level字体显示
	
		_x=771*gs.GetWbili();
		_y=15*gs.GetHbili();
		_w=10*gs.GetWbili();
		_h=14*gs.GetHbili();	
		bool	bw=false;
		// Up to four digits with leading zeros dropped: bw latches at the first non-zero digit and
		// i==0 forces at least one; mLevel 11 shows 12 through styles Num31 and Num32.
		for(int i=3;i>=0;i--){
			int _num=(mLevel+1)/(int)System.Math.Pow(10,i);
			if((bw==false)&&(_num!=0))
				bw=true;
			
			if((_num!=0)||bw||(i==0)){
				GUI.Label(new Rect (_x,_y, _w,_h), "", "Num3"+_num%10);	//数字处理
				_x=_x+_w;				
			}				
		}		
	
		//设置局部字体显示
		_x=602*gs.GetWbili();
		_y=142*gs.GetHbili();
		_w=20*gs.GetWbili();
		_h=26*gs.GetHbili();
		bw=false;
		// Same leading-zero scheme over eight digits with Num styles; mBestDis 305 skips i=7 to 3,
		// then draws 3, 0 (kept because bw is set) and 5.
		for(int i=7;i>=0;i--){
			int _num=mLD.mBestDis/(int)System.Math.Pow(10,i);
			if((bw==false)&&(_num!=0))
				bw=true;
			
			if((_num!=0)||bw||(i==0)){
				GUI.Label(new Rect (_x,_y, _w,_h), "", "Num"+_num%10);	//数字处理
				_x=_x+_w;				
			}				
		}		
		_x=602*gs.GetWbili();
		_y=238*gs.GetHbili();
		_w=20*gs.GetWbili();
		_h=26*gs.GetHbili();
		 bw=false;
		for(int i=7;i>=0;i--){
			// The current distance uses the same scheme one row lower, at design y 238.
			int _num=mLD.mDis/(int)System.Math.Pow(10,i);
			if((bw==false)&&(_num!=0))
				bw=true;
			
			if((_num!=0)||bw||(i==0)){
				GUI.Label(new Rect (_x,_y, _w,_h), "", "Num"+_num%10);	//数字处理
				_x=_x+_w;				
			}				
		}		
		// Buttons sit 53 design units above the bottom, raised further by getAdHeight.
		_y=Screen.height-53*gs.GetHbili()-gs.getAdHeight();
		// A failed result, or mLevel 11, shows only menu and again; since mLevel 11 is taken here,
		// the cleared branch only runs for indexes below 11.
		if((mLD.mState==1)||(mLevel==11)){
			_x=202*gs.GetWbili();
			_w=140*gs.GetWbili();
			_h=43*gs.GetHbili();
			if(GUI.Button (new Rect(_x,_y,_w,_h),"" ,"menu")){
				// The rating score passed is the stored distance of level index 0.
				if(!ShowRateDlg(PlayerPrefs.GetInt("BmxDrodDataLevel"+0+"Dis"))){
					if(gs.GetSound()==1){
					audio.Play();
					}
					Application.LoadLevel("SelLevel");
				}	
			}
			_x=440*gs.GetWbili();
			_w=140*gs.GetWbili();
			_h=43*gs.GetHbili();
			if(GUI.Button (new Rect(_x,_y,_w,_h),"" ,"again")){
				if(gs.GetSound()==1){
					audio.Play();
				}
				// Again reloads the same level: mLevel 2 stores "Level2", and LoadAy loads that
				// scene.
				PlayerPrefs.SetString("BmxDrodDataLevelLoadCur","Level"+mLevel);
				Application.LoadLevel("LoadAy");
			}	
		}
		else if(mLD.mState==2){
			_x=107*gs.GetWbili();
			_w=140*gs.GetWbili();
			_h=43*gs.GetHbili();
			if(GUI.Button (new Rect(_x,_y,_w,_h),"" ,"menu")){
				// The cleared branch passes a fixed score of 50000.
				if(!ShowRateDlg(50000)){
					if(gs.GetSound()==1){
					audio.Play();
				}
					Application.LoadLevel("SelLevel");
				}
			}
			_x=326*gs.GetWbili();
			_w=140*gs.GetWbili();
			_h=43*gs.GetHbili();
			if(GUI.Button (new Rect(_x,_y,_w,_h),"" ,"again")){
				if(gs.GetSound()==1){
					audio.Play();
				}
				PlayerPrefs.SetString("BmxDrodDataLevelLoadCur","Level"+mLevel);
				Application.LoadLevel("LoadAy");
			}	
			_x=537*gs.GetWbili();
			_w=140*gs.GetWbili();
			_h=43*gs.GetHbili();
			// Next is drawn only for mLevel under 11.
			if(mLevel<11)
			if(GUI.Button (new Rect(_x,_y,_w,_h),"" ,"Next")){
				if(gs.GetSound()==1){
					audio.Play();
				}
				// The sound plays before the dialog check here; only on false does it write State
				// 1 for the next index, e.g. mLevel 2 sets BmxDrodDataLevel3State and LoadCur
				// "Level3".
				if(!ShowRateDlg(50000)){
					PlayerPrefs.SetInt("BmxDrodDataLevel"+(mLevel+1)+"State",1);
					PlayerPrefs.SetString("BmxDrodDataLevelLoadCur","Level"+(mLevel+1));
					Application.LoadLevel("LoadAy");
				}
			}	
		}
	}
}
