/*
 * Runs the title screen: it scales ads and layout to the screen, starts the host's ad, and draws
 * start, music, sound and more buttons. Start reads the AudioSource and RidderGlobalVar from
 * GlobalOb and stores the ad sizes and scale factors in RidderGlobalVar. It then attaches the
 * thread to JNI, caches global references to the current activity and its class, and asks the host
 * to show an ad; that ad call needs the cached handles, so it has to come last. Each JNI helper
 * looks up its Java method by name and signature, and calls it only when the activity is an
 * instance of the cached class. The helpers that return an int give 0 when that check fails.
 */
using System;
using UnityEngine;

public class StartGame : MonoBehaviour
{
	public GUISkin mGUISkin;

	public Camera cam;

	private AudioSource audio;

	private IntPtr obj_Activity;

	private IntPtr cls_OurAppNameActivityClass;

	public RidderGlobalVar GlobalScript;

	private float mStartPos = 260f;

	private float mDis = 50f;

	private string sLine = string.Empty;

	private void PlayPressSound()
	{
		// The click plays only while sound is 1. A click that is already playing is not restarted,
		// so quick taps don't cut it off.
		if (this.GlobalScript.GetSound() == 1 && !this.audio.isPlaying)
		{
			this.audio.Play();
		}
	}

	private void Start()
	{
		GameObject GlobalOb = GameObject.Find("GlobalOb");
		this.audio = GlobalOb.GetComponent<AudioSource>();
		this.GlobalScript = (RidderGlobalVar)GlobalOb.GetComponent(typeof(RidderGlobalVar));
		// Both ad sizes scale with screen height from a 320-high base. On a 480-pixel screen the
		// factor is 1.5, giving a width of 480 and a height of 75.
		this.GlobalScript.SetAdWidth((int)(320f * (Screen.height / 320f)));
		this.GlobalScript.SetAdHeight((int)(50f * (Screen.height / 320f)));
		// These are factors against an 854×480 reference: a 1280×720 screen gives about 1.499 and
		// 1.5. OnGUI multiplies reference coordinates by the getter values.
		this.GlobalScript.SetWbili(Screen.width / 854f);
		this.GlobalScript.SetHbili(Screen.height / 480f);
		// The thread is attached before any JNI lookup, and the handles are cached before
		// CallAdDisplay uses them.
		AndroidJNI.AttachCurrentThread();
		this.InitAndroidCall();
		this.CallAdDisplay();
	}

	private void InitAndroidCall()
	{
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		IntPtr fid_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		// Global references keep both handles valid beyond the current JNI frame. Each one is
		// deleted once in OnDestroy.
		this.obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_activity));
		this.cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/eltania/game/bmxriderhero/UnityActive"));
	}

	private void OnDestroy()
	{
		// Once these are deleted, the cached handles must not be used by any JNI helper.
		AndroidJNI.DeleteGlobalRef(this.obj_Activity);
		AndroidJNI.DeleteGlobalRef(this.cls_OurAppNameActivityClass);
	}

	private void DisplayAd(bool bdis)
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "SetAd", "(Z)V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			array[0].z = bdis;
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, array);
		}
	}

	private int GetAdWidth()
	{
		int result = 0;
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "GetAdWidth", "()I");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			result = AndroidJNI.CallIntMethod(this.obj_Activity, methodID, array);
		}
		return result;
	}

	private int GetAdHeight()
	{
		int result = 0;
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "GetAdHeight", "()I");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			result = AndroidJNI.CallIntMethod(this.obj_Activity, methodID, array);
		}
		return result;
	}

	private void CallAdDisplay()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "StartGameAd", "(I)V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			// Screen.height / 2 is integer division, and the cast truncates the whole sum. With
			// height 480, a height factor of 1 and an ad height of 75, the result is 480 - (240 +
			// 160 + 75) = 5.
			array[0].i = Screen.height - (int)(Screen.height / 2 + 160f * this.GlobalScript.GetHbili() + this.GlobalScript.getAdHeight());
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, array);
		}
	}

	private void CallAdSplash()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "adsplashActivty", "()V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] values = new jvalue[1];
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, values);
		}
	}

	private int getExit()
	{
		int result = 0;
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "GetExit", "()I");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			result = AndroidJNI.CallIntMethod(this.obj_Activity, methodID, array);
		}
		return result;
	}

	private void CallScoreActivity()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "scoreActivty", "()V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] values = new jvalue[1];
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, values);
		}
	}

	private void CallSetActivity()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "SetActivty", "()V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] values = new jvalue[1];
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, values);
		}
	}

	private void CallMoreActivity()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "gaShowMoreGame", "()V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] values = new jvalue[1];
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, values);
		}
	}

	private void CallGoAd()
	{
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "GoGameAd", "(I)V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			array[0].i = 0;
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, array);
		}
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		GUI.skin = this.mGUISkin;
		// On Android, Escape reports the back key; it goes to the host instead of quitting. It is
		// taken on the repaint event alone, which comes once a frame, so a press makes one call.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint)
		{
			this.CallAdSplash();
		}

		// The background is drawn first so that the buttons after it render on top.
		GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, "StartBg");

		if (GUI.Button(new Rect(Screen.width / 2 + 30f * this.GlobalScript.GetWbili(), Screen.height / 2 + 70f * this.GlobalScript.GetHbili(), 260f * this.GlobalScript.GetWbili(), 80f * this.GlobalScript.GetHbili()), string.Empty, "BStart"))
		{
			this.PlayPressSound();
			this.DisplayAd(false);
			// The ad is hidden before scene index 1 is loaded.
			Application.LoadLevel(1);
		}

		// The stored state decides which one of the two music buttons is drawn on each pass, so a
		// press flips the state only once. A state other than 0 or 1 draws neither button.
		if (this.GlobalScript.GetMusic() == 1)
		{
			if (GUI.Button(new Rect(Screen.width / 2 + 320f * this.GlobalScript.GetWbili(), Screen.height / 2 + 0f * this.GlobalScript.GetHbili(), 65f * this.GlobalScript.GetWbili(), 65f * this.GlobalScript.GetHbili()), string.Empty, "BMusicOn"))
			{
				this.PlayPressSound();
				this.GlobalScript.SetMusic(0);
				// Turning music off also stops the background track through StopSelBg, and turning
				// it on below restarts it with PlaySelbg.
				this.GlobalScript.StopSelBg();
			}
		}
		else if (this.GlobalScript.GetMusic() == 0 && GUI.Button(new Rect(Screen.width / 2 + 320f * this.GlobalScript.GetWbili(), Screen.height / 2 + 0f * this.GlobalScript.GetHbili(), 65f * this.GlobalScript.GetWbili(), 65f * this.GlobalScript.GetHbili()), string.Empty, "BMusicOff"))
		{
			this.PlayPressSound();
			this.GlobalScript.SetMusic(1);
			this.GlobalScript.PlaySelbg();
		}

		if (this.GlobalScript.GetSound() == 1)
		{
			if (GUI.Button(new Rect(Screen.width / 2 + 320f * this.GlobalScript.GetWbili(), Screen.height / 2 + 90f * this.GlobalScript.GetHbili(), 65f * this.GlobalScript.GetWbili(), 65f * this.GlobalScript.GetHbili()), string.Empty, "BSoundOn"))
			{
				// PlayPressSound runs while sound is still 1, so switching sound off still clicks.
				// Switching it on below runs while sound is 0, so that press is silent.
				this.PlayPressSound();
				this.GlobalScript.SetSound(0);
			}
		}
		else if (this.GlobalScript.GetSound() == 0 && GUI.Button(new Rect(Screen.width / 2 + 320f * this.GlobalScript.GetWbili(), Screen.height / 2 + 90f * this.GlobalScript.GetHbili(), 65f * this.GlobalScript.GetWbili(), 65f * this.GlobalScript.GetHbili()), string.Empty, "BSoundOff"))
		{
			this.PlayPressSound();
			this.GlobalScript.SetSound(1);
		}

		// This button is 180 by 145 reference units in the bottom-left corner.
		if (GUI.Button(new Rect(0f, Screen.height - 145f * this.GlobalScript.GetHbili(), 180f * this.GlobalScript.GetWbili(), 145f * this.GlobalScript.GetHbili()), string.Empty, "BMore"))
		{
			this.PlayPressSound();
			this.CallMoreActivity();
		}
	}
}
