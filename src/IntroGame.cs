/*
 * Drives the intro screen. Awake binds JNI handles to the current activity and a host Java class,
 * sends GoGameAd, then caches the GlobalOb audio source and RidderGlobalVar script. OnGUI redraws
 * the background and two scaled buttons each frame. Every Java call goes through the two global
 * references made in InitAndroidCall, so that method must run first, and OnDestroy releases them.
 */
using UnityEngine;

/// <summary>
/// Help screen: the Android back key quits to scene 0, Play opens level select, and More calls
/// into the host activity.
/// </summary>
public	class	IntroGame : MonoBehaviour
{      
	public GUISkin			mGUISkin;
	public	Camera		cam;
	private	float			mStartPos=260;
	private	float 			mDis=60; 
	private	int				mAdw=0;
	private	int				mAdh=0;
	private	AudioSource 	audio;
	private	RidderGlobalVar GlobalScript;
	
	private	System.IntPtr	obj_Activity;
	private	System.IntPtr	cls_OurAppNameActivityClass;

	/// <summary>
	/// Order matters: the thread is attached to the JVM, then InitAndroidCall fills the handles
	/// that CallGoAd reads. GlobalOb must already exist in the scene, or the lookups below throw.
	/// </summary>
	void Awake(){
		//First, we retrieve env.
     	AndroidJNI.AttachCurrentThread(); 
		InitAndroidCall();
		CallGoAd();

		GameObject obgl = GameObject.Find("GlobalOb"); 
		audio = obgl.GetComponent<AudioSource>();				//全局声音控制脚本
		GlobalScript = (RidderGlobalVar)obgl.GetComponent(typeof(RidderGlobalVar));
		mAdw = GlobalScript.getAdWidth();
		mAdh = GlobalScript.getAdHeight();
	}
	// UnityJavaActivityClass necessary Java functions
	void InitAndroidCall(){		
		System.IntPtr	cls_UnityPlayer=AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr	fid_activity=AndroidJNI.GetStaticFieldID(cls_UnityPlayer,"currentActivity","Landroid/app/Activity;");		
		// Global references keep the activity and class handles valid past this call's local
		// frame; OnDestroy deletes both.
		obj_Activity=AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer,fid_activity));
		//Then configure necessary Unity stuff
		cls_OurAppNameActivityClass= AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/eltania/game/bmxriderhero/UnityActive"));
	}

	void OnDestroy(){
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}

	void DisplayAd(bool	bdis){
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "SetAd",
					"(Z)V");
		// When the activity is not an instance of that class, the call is skipped and nothing is
		// reported.
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			jniva[0].z=bdis;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID,jniva); 
		}
		else{
		}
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
	void CallMoreActivity(){
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "gaShowMoreGame",
					"()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			AndroidJNI.CallVoidMethod(obj_Activity, methodID,jniva); 
		}
		else{
		}
	}		
	void CallAdDisplay(){
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartSelAd",
					"()V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			jniva[0].i=0;
			AndroidJNI.CallVoidMethod(obj_Activity, methodID,jniva); 
		}
		else{
		}
	}
	void Update(){

	}
	
	void OnGUI(){
		GUI.skin = mGUISkin;
		if(Application.platform==RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){								//判断Android back键
				if(GlobalScript.GetSound()==1)
					audio.Play();	
				// The click sound is issued before GlobalOb is destroyed, so the shared object and
				// its settings script are not carried into scene 0.
				Destroy(GameObject.Find("GlobalOb"));
				Application.LoadLevel(0);
			}
		}
		
//----------------首先设置背景图片--------------------
		GUI.Box (new Rect(0,0,Screen.width,Screen.height), "", "IntroBg");
		
	//---------按钮-----------
		if(GUI.Button(new Rect(Screen.width/2-200*GlobalScript.GetWbili(),Screen.height-63*GlobalScript.GetHbili()-GlobalScript.getAdHeight(),180*GlobalScript.GetWbili(),53*GlobalScript.GetHbili()), "", "Play")){
			if(GlobalScript.GetSound()==1)
					audio.Play();	
			// SetAd(false) reaches the Java side before the level-select scene starts loading.
			DisplayAd(false);
			Application.LoadLevel("SelLevel");	
		}
		// Both buttons are 180 by 53 design units scaled by GetWbili and GetHbili; Play spans
		// W/2-200 to W/2-20 and this one W/2+20 to W/2+200, so width 800 at scale 1 gives 200–380
		// and 420–600. Their top sits 63 units above the bottom minus getAdHeight.
		if(GUI.Button(new Rect(Screen.width/2+20*GlobalScript.GetWbili(),Screen.height-63*GlobalScript.GetHbili()-GlobalScript.getAdHeight(),180*GlobalScript.GetWbili(),53*GlobalScript.GetHbili()), "", "InsMore")){
			if(GlobalScript.GetSound()==1)
					audio.Play();	
			CallMoreActivity();	
		}
	}
}
