/*
 * Acts as a loading step. Awake stops the selection background, binds JNI handles to the activity
 * and host class, and calls PlayPauseAd with a scaled height. Start reads the target scene name
 * from PlayerPrefs and loads it asynchronously. OnDestroy sends SetAd(false) before releasing both
 * global references, which that call still needs.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LoadAysc : MonoBehaviour 
{	
	public	string					levelname;
	private	RidderGlobalVar 		GlobalScript;
	
	private	System.IntPtr	obj_Activity;
	private	System.IntPtr	cls_OurAppNameActivityClass;

	void Awake(){
		GameObject _GlobalOb=GameObject.Find("GlobalOb");		//获得游戏全局控制脚本
		GlobalScript=(RidderGlobalVar)_GlobalOb.GetComponent(typeof(RidderGlobalVar));
		GlobalScript.StopSelBg();
		//First, we retrieve env.
     	AndroidJNI.AttachCurrentThread(); 
		InitAndroidCall();
		// Needs both the JNI handles from InitAndroidCall and GlobalScript, which is why it comes
		// last.
		CallPlayPauseAd();
	}
	
	IEnumerator Start()
	{
		// Over writes this key as "Level" plus the level index right before loading LoadAy, e.g.
		// "Level2".
		levelname=  PlayerPrefs.GetString("BmxDrodDataLevelLoadCur");
		AsyncOperation async = Application.LoadLevelAsync (levelname);
		yield return async;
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
	public void CallPlayPauseAd(){
		System.IntPtr methodID=AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, 
					"PlayPauseAd",
					"(I)V");
		if(AndroidJNI.IsInstanceOf(obj_Activity,cls_OurAppNameActivityClass)){
			jvalue[] jniva=new jvalue[1];
			// The argument is 320 design units scaled by GetHbili and truncated, e.g. scale 1.5
			// gives 480.
			jniva[0].i=(int)(320*GlobalScript.GetHbili());
			AndroidJNI.CallVoidMethod(obj_Activity, methodID, jniva); 
		}
		else{
		}
	}

	void OnDestroy(){
		DisplayAd(false);
		AndroidJNI.DeleteGlobalRef(obj_Activity);
		AndroidJNI.DeleteGlobalRef(cls_OurAppNameActivityClass);
	}
	void Update()
	{		
	}
	void OnGUI()
	{
	}
}
