/*
 * Holds the current run's coin count and distance, along with the music flag, sound flag and best
 * score, which are stored in PlayerPrefs. Start keeps the object alive across scene loads and
 * starts the "SelBg" music when the music flag is 1. Every score method computes the score as
 * coins * 100 + distance.
 */
using UnityEngine;

public class RidderGlobalVar : MonoBehaviour {

	private int mGGoldCoinCount;
	private int mGRoleDistance;

	//store score
	private int mStoreScore;
	private int mNowScore;

	private int mAdWidth;
	private int mAdHeight;

	/// <summary>
	/// Scale factors that SelectLev multiplies into its fixed layout sizes, e.g. 135 * GetWbili()
	/// for a button width.
	/// </summary>
	private float mWbili;
	private float mHbili;

	/// <summary>
	/// 1 means on; when the key is missing, both flags default to 1 and that value is written back.
	/// </summary>
	private int mMusic;
	private int mSound;

	private int mCurLevel;

	private AudioSource  AudioSel;

	// Use this for initialization
	void Start () {
		// Without this, the coin and distance counters would be lost when the level scene loads.
		DontDestroyOnLoad(this);
		mGGoldCoinCount = 0;
		mGRoleDistance = 0;
		InitData();

		GameObject SbgOb = GameObject.Find ("SelBg");
		// AudioSel is assigned only here, so PlaySelbg and StopSelBg work only after Start has run
		// in a scene that contains "SelBg".
		AudioSel = SbgOb.GetComponent<AudioSource>();

		// GetMusic reads PlayerPrefs again, so a flag saved by SetMusic in an earlier session is
		// honoured.
		if (GetMusic () == 1) {
			if(!AudioSel.isPlaying)
			{
				AudioSel.Play();
			}
		}

	}

	public void PlaySelbg()
	{
		if (!AudioSel.isPlaying) {
			AudioSel.Play();
		}
	}

	public void StopSelBg()
	{
		if (AudioSel.isPlaying) {
			AudioSel.Stop();
		}
	}

	/// <summary>
	/// Resets only the per-run counters; the stored score and the flags are kept.
	/// </summary>
	public void Init()
	{
		mGGoldCoinCount = 0;
		mGRoleDistance = 0;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void InitData()
	{
		//score
		if (PlayerPrefs.HasKey ("RiderStoreScore")) {
			mStoreScore = PlayerPrefs.GetInt("RiderStoreScore");
		}
		else
		{
			mStoreScore = 0;
		}

		//music
		if(PlayerPrefs.HasKey("RiderStoreMusic"))
		{
			mMusic=PlayerPrefs.GetInt("RiderStoreMusic");
		}
		else
		{
			mMusic=1;
			PlayerPrefs.SetInt("RiderStoreMusic",1);
		}

		//Sound
		if(PlayerPrefs.HasKey("RiderStoreSound"))
		{
			mSound=PlayerPrefs.GetInt("RiderStoreSound");
		}
		else
		{
			mSound=1;
			PlayerPrefs.SetInt("RiderStoreSound",1);
		}
	}

	public int GetMusic()
	{
		if (PlayerPrefs.HasKey ("RiderStoreMusic")) {
			mMusic=PlayerPrefs.GetInt("RiderStoreMusic");
		}
		else
		{
			mMusic=1;
			PlayerPrefs.SetInt("RiderStoreMusic",1);
		}
		return mMusic;
	}
	
	public int GetSound()
	{
		if (PlayerPrefs.HasKey ("RiderStoreSound")) {
			mSound=PlayerPrefs.GetInt("RiderStoreSound");
		}
		else
		{
			mSound=1;
			PlayerPrefs.SetInt("RiderStoreSound",1);
		}
		return mSound;
	}

	public void SetMusic( int temp )
	{
		mMusic = temp;
		PlayerPrefs.SetInt ("RiderStoreMusic", mMusic);
	}
	
	public void SetSound( int temp )
	{
		mSound = temp;
		PlayerPrefs.SetInt ("RiderStoreSound", mSound);
	}

	/// <summary>
	/// Returns the best score as it stood before this call and saves the current score if it is
	/// higher. With a stored 500, 3 coins and distance 250, the current score is 550, so 550 is
	/// saved and 500 is returned; a second call returns 550.
	/// </summary>
	public int GetStoreScore()
	{
		int temp = mStoreScore;

		mNowScore = mGGoldCoinCount * 100 + mGRoleDistance;
		if (mNowScore > mStoreScore) {
			PlayerPrefs.SetInt ("RiderStoreScore", mNowScore);
			mStoreScore = mNowScore;
		}
		return temp;
	}

	/// <summary>
	/// Uses the same comparison as GetStoreScore but saves nothing.
	/// </summary>
	public int GetBestScore()
	{
		mNowScore = mGGoldCoinCount * 100 + mGRoleDistance;
		if (mNowScore > mStoreScore) {
			return mNowScore;
		}

		return mStoreScore;
	}

	public int GetScore()
	{
		// For example, 2 coins and distance 37 give 237.
		mNowScore = mGGoldCoinCount * 100 + mGRoleDistance;
		return mNowScore;
	}

	public void ClearGoldCoin()
	{
		mGGoldCoinCount = 0;
	}

	public void AddGoldCoin(int count)
	{
		mGGoldCoinCount += count;
	}

	public int GetGoldCoin()
	{
		return mGGoldCoinCount;
	}

	public void SetDistance(int dis)
	{
		mGRoleDistance = dis;
	}

	public int GetDistance()
	{
		return mGRoleDistance;
	}

	public void SetAdWidth(int wid)
	{
		mAdWidth = wid;
	}

	public int getAdWidth()
	{
		return mAdWidth;
	}

	public void SetAdHeight(int height)
	{
		// The height never drops below 50: SetAdHeight(30) stores 50.
		if (height < 50) {
						mAdHeight = 50;
				} else {
						mAdHeight = height;
				}
	}

	public int getAdHeight()
	{
		return mAdHeight;
	}

	public void SetWbili(float wbili)
	{
		mWbili = wbili;
	}

	public float GetWbili()
	{
		return mWbili;
	}

	public void SetHbili(float hbili)
	{
		mHbili = hbili;
	}

	public float GetHbili()
	{
		return mHbili;
	}

	public void SetCurrentLevel(int level)
	{
		mCurLevel = level;
	}

	public int GetCurrentLevel()
	{
		return mCurLevel;
	}
}
