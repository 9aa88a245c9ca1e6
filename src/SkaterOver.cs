/*
 * Draws a results screen with immediate-mode GUI and sends its buttons either to scene loads or to
 * methods on the Android host activity. Start finds the shared GlobalOb object to get its
 * AudioSource and RidderGlobalVar. It then attaches the thread to JNI and caches global references
 * to the current activity and its class, which OnDestroy releases. Each JNI helper looks up its
 * Java method by name and signature on every call, and calls it only when the activity is an
 * instance of the cached class. OnGUI reads the distance, coin, score and stored-score values from
 * RidderGlobalVar on every pass and draws them as digit images.
 */
using System;
using UnityEngine;

public class SkaterOver : MonoBehaviour
{
	public GUISkin mGUISkin;

	private AudioSource audio;

	private RidderGlobalVar GlobalScript;

	private IntPtr obj_Activity;

	private IntPtr cls_OurAppNameActivityClass;

	private float mStartPos = 260f;

	private float mDis = 10f;

	private void Start()
	{
		// Screen.width / 2 is integer division. On an 855-pixel-wide screen this gives 427 - 3 *
		// 150 / 2 = 427 - 225 = 202, the left edge of three 140-unit slots spaced mDis apart.
		this.mStartPos = Screen.width / 2 - 3f * (140f + this.mDis) / 2f;
		GameObject GlobalOb = GameObject.Find("GlobalOb");
		this.audio = GlobalOb.GetComponent<AudioSource>();
		this.GlobalScript = (RidderGlobalVar)GlobalOb.GetComponent(typeof(RidderGlobalVar));
		// As in StartGame, the thread is attached and the Java handles are looked up before the
		// JNI helpers below use them.
		AndroidJNI.AttachCurrentThread();
		this.InitAndroidCall();
	}

	private void DisplayAd(bool bdis)
	{
		// (Z)V is the JNI signature for one boolean argument and no result, so the value goes in
		// the z field of the jvalue.
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "SetAd", "(Z)V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			array[0].z = bdis;
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, array);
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

	private void InitAndroidCall()
	{
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		IntPtr fid_activity = AndroidJNI.GetStaticFieldID(cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");
		// NewGlobalRef keeps the activity and class handles valid across frames, which local
		// references from FindClass and GetStaticObjectField would not. OnDestroy must delete
		// both.
		this.obj_Activity = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_activity));
		this.cls_OurAppNameActivityClass = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass("com/eltania/game/bmxriderhero/UnityActive"));
	}

	private void OnDestroy()
	{
		AndroidJNI.DeleteGlobalRef(this.obj_Activity);
		AndroidJNI.DeleteGlobalRef(this.cls_OurAppNameActivityClass);
	}

	private void SubmitData(int Score, int Num)
	{
		// (II)V takes two ints in order: the first jvalue is the score and the second is the
		// count.
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "submitscore", "(II)V");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[2];
			array[0].i = Score;
			array[1].i = Num;
			AndroidJNI.CallVoidMethod(this.obj_Activity, methodID, array);
		}
	}

	private bool ShowRateDlg(int Score)
	{
		// Stays false when the activity check fails, and the menu button then goes straight on to
		// leave the screen.
		bool result = false;
		IntPtr methodID = AndroidJNI.GetMethodID(this.cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");
		if (AndroidJNI.IsInstanceOf(this.obj_Activity, this.cls_OurAppNameActivityClass))
		{
			jvalue[] array = new jvalue[1];
			array[0].i = Score;
			result = AndroidJNI.CallBooleanMethod(this.obj_Activity, methodID, array);
		}
		return result;
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
		// OnGUI runs several times a frame for layout, repaint and input events, so all drawing
		// and button checks repeat on each pass. Style names such as "GameOVer" and "Num2" plus a
		// digit are looked up in mGUISkin.
		GUI.skin = this.mGUISkin;
		GUI.Box(new Rect(0f, 0f, Screen.width, Screen.height), string.Empty, "GameOVer");

		int value = this.GlobalScript.GetDistance();
		// Positions are reference coordinates multiplied by the width and height factors. This row
		// starts at x 565 and is drawn left to right from the most significant digit.
		float posx = 565f * this.GlobalScript.GetWbili();
		bool bFind = false;
		// Only the low eight digits are drawn. A value of 0 still draws a single 0 because of the
		// i == 0 case.
		for (int i = 7; i >= 0; i--)
		{
			// Each digit is floor(value / 10^i) % 10. For value = 4075 and i = 2: 40 % 10 = 0, and
			// it draws because an earlier digit was nonzero.
			int quotient = (int)(value / System.Math.Pow(10.0, i));
			if (!bFind && quotient != 0)
			{
				bFind = true;
			}
			if (quotient != 0 || bFind || i == 0)
			{
				GUI.Label(new Rect(posx, 150f * this.GlobalScript.GetHbili(), 20f * this.GlobalScript.GetWbili(), 26f * this.GlobalScript.GetHbili()), string.Empty, "Num2" + quotient % 10);
				posx += 20f * this.GlobalScript.GetWbili();
			}
		}

		value = this.GlobalScript.GetGoldCoin();
		posx = 300f * this.GlobalScript.GetWbili();
		// The coin row is drawn right to left from x 300, ones digit first. For 4075 the quotients
		// are 4075, 407, 40, 4 and then 0, so it draws 5, 7, 0 and 4 and then stops; the inner 0
		// shows because its quotient, 40, is nonzero.
		for (int j = 0; j < 8; j++)
		{
			int quotient = (int)(value / System.Math.Pow(10.0, j));
			if (quotient != 0 || j == 0)
			{
				GUI.Label(new Rect(posx, 150f * this.GlobalScript.GetHbili(), 20f * this.GlobalScript.GetWbili(), 26f * this.GlobalScript.GetHbili()), string.Empty, "Num2" + quotient % 10);
				posx -= 20f * this.GlobalScript.GetWbili();
			}
		}

		// Uses the same right-aligned digit loop as the coins, one row lower at y 240.
		value = this.GlobalScript.GetScore();
		posx = 300f * this.GlobalScript.GetWbili();
		for (int k = 0; k < 8; k++)
		{
			int quotient = (int)(value / System.Math.Pow(10.0, k));
			if (quotient != 0 || k == 0)
			{
				GUI.Label(new Rect(posx, 240f * this.GlobalScript.GetHbili(), 20f * this.GlobalScript.GetWbili(), 26f * this.GlobalScript.GetHbili()), string.Empty, "Num2" + quotient % 10);
				posx -= 20f * this.GlobalScript.GetWbili();
			}
		}

		// Mirrors the distance row, left-aligned at x 565 on the lower row.
		value = this.GlobalScript.GetStoreScore();
		posx = 565f * this.GlobalScript.GetWbili();
		bFind = false;
		for (int l = 7; l >= 0; l--)
		{
			int quotient = (int)(value / System.Math.Pow(10.0, l));
			if (!bFind && quotient != 0)
			{
				bFind = true;
			}
			if (quotient != 0 || bFind || l == 0)
			{
				GUI.Label(new Rect(posx, 240f * this.GlobalScript.GetHbili(), 20f * this.GlobalScript.GetWbili(), 26f * this.GlobalScript.GetHbili()), string.Empty, "Num2" + quotient % 10);
				posx += 20f * this.GlobalScript.GetWbili();
			}
		}

		// The three buttons are each 140 units wide and sit at centre offsets of -220, -70 and
		// +80, 10 units apart. Their top is 58 height units plus getAdHeight above the screen
		// bottom; with a height factor of 1.5, a 720-pixel screen and an ad height of 112, y = 720
		// - 87 - 112 = 521.
		if (GUI.Button(new Rect(Screen.width / 2 - 70f * this.GlobalScript.GetWbili(), Screen.height - 58f * this.GlobalScript.GetHbili() - this.GlobalScript.getAdHeight(), 140f * this.GlobalScript.GetWbili(), 43f * this.GlobalScript.GetHbili()), string.Empty, "again"))
		{
			this.audio.Play();
			this.DisplayAd(false);
			// Unlike the menu button, this one does not destroy GlobalOb before the scene load.
			Application.LoadLevel("Level11");
		}

		if (GUI.Button(new Rect(Screen.width / 2 - 220f * this.GlobalScript.GetWbili(), Screen.height - 58f * this.GlobalScript.GetHbili() - this.GlobalScript.getAdHeight(), 140f * this.GlobalScript.GetWbili(), 43f * this.GlobalScript.GetHbili()), string.Empty, "submit"))
		{
			this.audio.Play();
			// Sends the best score rather than this run's score with the coin count.
			this.SubmitData(this.GlobalScript.GetBestScore(), this.GlobalScript.GetGoldCoin());
		}

		if (GUI.Button(new Rect(Screen.width / 2 + 80f * this.GlobalScript.GetWbili(), Screen.height - 58f * this.GlobalScript.GetHbili() - this.GlobalScript.getAdHeight(), 140f * this.GlobalScript.GetWbili(), 43f * this.GlobalScript.GetHbili()), string.Empty, "menu"))
		{
			this.audio.Play();
			// When StartRateDlg returns true, this press does nothing more and the screen stays.
			// Otherwise the ad is hidden, GlobalOb is destroyed and scene 0 is loaded.
			if (!this.ShowRateDlg(this.GlobalScript.GetScore()))
			{
				this.DisplayAd(false);
				// Removes the shared object holding the settings and audio that both screens find
				// by name in Start.
				UnityEngine.Object.Destroy(GameObject.Find("GlobalOb"));
				Application.LoadLevel(0);
			}
		}
	}
}
