/*
 * Holds one audio manager for the whole run and sends each kind of sound to its own AudioSource,
 * so a new hit clip replaces only the previous hit on that source while music and other sounds go
 * on. One persisted mute flag controls every listed source: Start applies it from PlayerPrefs,
 * JingYinMusic and HuiFuMusic change it and save it, and IsJingYin exposes it to the settings
 * button. Background music is picked at random from bgm when the object starts.
 */
using UnityEngine;
using System;

public class MusicManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first Awake; other scripts reach the sources through this field.
	/// </summary>
	public static MusicManager instance = null;
	public AudioSource musicSource;
	public AudioClip[] bgm;
	public AudioSource tapSource01;
	public AudioSource hitSource01;
	public AudioSource hitSource02;
	public AudioSource hitSource03;
	public AudioSource hitSource04;
	public AudioSource hitSource05;
	public AudioSource hitSource06;
	public AudioSource jiNengSource01;
	public AudioSource bossSource01;
	public AudioSource huiFuSource01;

	public AudioSource playerSource_GongJi;
	public AudioSource playerSource_JiNeng;
	public AudioSource playerSource_ShouShang;
	public AudioSource playerSource_SiWang;

	/// <summary>
	/// 1 means every listed source is muted and 0 means all are audible; any other stored value
	/// leaves the mute settings as the scene set them.
	/// </summary>
	[SerializeField] private int isJingYin;
	private string jingYinKey = "JingYin_Key";

	/// <summary>
	/// The float Random.Range includes both ends, so each randomized sound plays at a pitch between
	/// 0.95 and 1.05.
	/// </summary>
	public float lowPitchRange = .95f;
	public float highPitchRange = 1.05f;

	public void SetBGM()
	{
		// Calling this again replaces the current track and starts the new one from the beginning.
		musicSource.clip = bgm [UnityEngine.Random.Range (0, bgm.Length)];
		musicSource.Play ();
	}

	// Use this for initialization
	void Awake () 
	{
		// The first instance registers itself, and any later MusicManager destroys its GameObject
		// so only one set of sources plays.
		if (instance == null) {
			instance = this;
		}else if(instance != this){
			Destroy( gameObject);
		}

		// Keeps the sources and the playing music alive across scene loads.
		DontDestroyOnLoad ( gameObject);
	}

	void Start () 
	{
		// Init runs first so the saved mute state is already on musicSource when the music starts.
		Init ();

		SetBGM ();
	}

	public  int IsJingYin{
		get{ 
			return isJingYin;
		}
	}

	void Init(){
		// The default of 0 means sound is on when the key has never been saved.
		isJingYin = PlayerPrefs.GetInt (jingYinKey, 0);

		// Init, JingYinMusic and HuiFuMusic must list the same sources, so a newly added
		// AudioSource has to be added in all three places.
		if (isJingYin == 1) {
			musicSource.mute = true;
			tapSource01.mute = true;
			hitSource01.mute = true;
			hitSource02.mute = true;
			hitSource03.mute = true;
			hitSource04.mute = true;
			hitSource05.mute = true;
			hitSource06.mute = true;
			jiNengSource01.mute = true;
			bossSource01.mute = true;
			huiFuSource01.mute = true;
			playerSource_GongJi.mute = true;
			playerSource_JiNeng.mute = true;
			playerSource_ShouShang.mute = true;
			playerSource_SiWang.mute = true;
		} else if (isJingYin == 0) {
			musicSource.mute = false;
			tapSource01.mute = false;
			hitSource01.mute = false;
			hitSource02.mute = false;
			hitSource03.mute = false;
			hitSource04.mute = false;
			hitSource05.mute = false;
			hitSource06.mute = false;
			jiNengSource01.mute = false;
			bossSource01.mute = false;
			huiFuSource01.mute = false;
			playerSource_GongJi.mute = false;
			playerSource_JiNeng.mute = false;
			playerSource_ShouShang.mute = false;
			playerSource_SiWang.mute = false;
		}
	}

	/// <summary>
	/// Assigning a clip to a source that is playing stops it and restarts with the new clip; sounds
	/// on different sources overlap.
	/// </summary>
	public void PlaySingle_01(AudioClip clip)
	{
		tapSource01.clip = clip;
		tapSource01.Play ();
	}

	public void PlaySingle_Hit_01(AudioClip clip)
	{
		hitSource01.clip = clip;
		hitSource01.Play ();
	}

	public void PlaySingle_Hit_02(AudioClip clip)
	{
		hitSource02.clip = clip;
		hitSource02.Play ();
	}

	public void PlaySingle_Hit_03(AudioClip clip)
	{
		hitSource03.clip = clip;
		hitSource03.Play ();
	}

	public void PlaySingle_Hit_04(AudioClip clip)
	{
		hitSource04.clip = clip;
		hitSource04.Play ();
	}

	public void PlaySingle_Hit_05(AudioClip clip)
	{
		hitSource05.clip = clip;
		hitSource05.Play ();
	}
	public void PlaySingle_Hit_06(AudioClip clip)
	{
		hitSource06.clip = clip;
		hitSource06.Play ();
	}

	public void PlaySingle_JiNeng_01(AudioClip clip)
	{
		jiNengSource01.clip = clip;
		jiNengSource01.Play ();
	}

	public void PlaySingle_Boss_01(AudioClip clip)
	{
		bossSource01.clip = clip;
		bossSource01.Play ();
	}

	public void PlaySingle_HuiFu_01(AudioClip clip)
	{
		huiFuSource01.clip = clip;
		huiFuSource01.Play ();
	}

	public void RandomizeSfx_PlayerHit (params AudioClip[] clips)
	{
		// An empty clips array gives Range(0, 0), which returns 0, and clips[0] then throws
		// IndexOutOfRangeException.
		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		// The pitch stays on the source after the clip ends, so later sounds on this source keep
		// the last random pitch.
		playerSource_GongJi.pitch = randomPitch;
		playerSource_GongJi.clip = clips[randomIndex];
		playerSource_GongJi.Play();
	}	

	public void RandomizeSfx_PlayerJiNeng (params AudioClip[] clips)
	{
		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		playerSource_JiNeng.pitch = randomPitch;
		playerSource_JiNeng.clip = clips[randomIndex];
		playerSource_JiNeng.Play();
	}

	public void RandomizeSfx_PlayerShouShang (params AudioClip[] clips)
	{
		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		playerSource_ShouShang.pitch = randomPitch;
		playerSource_ShouShang.clip = clips[randomIndex];
		playerSource_ShouShang.Play();
	}

	/// <summary>
	/// Plays at whatever pitch the source already has, with no randomization.
	/// </summary>
	public void PlaySingle_Player_SiWang(AudioClip clip){
		playerSource_SiWang.clip = clip;
		playerSource_SiWang.Play ();
	}


	/// <summary>
	/// tapSource01 is also used by PlaySingle_01, which keeps the pitch set here.
	/// </summary>
	public void RandomizeSfx_01 (params AudioClip[] clips)
	{
		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		tapSource01.pitch = randomPitch;
		tapSource01.clip = clips[randomIndex];
		tapSource01.Play();
	}

	public void RandomizeSfx_Hit_01 (params AudioClip[] clips)
	{
		int randomIndex = UnityEngine.Random.Range(0, clips.Length);
		float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);
		
		hitSource01.pitch = randomPitch;
		hitSource01.clip = clips[randomIndex];
		hitSource01.Play();
	}

	/// <summary>
	/// Muting does not stop playback; the sources keep playing silently, so unmuting resumes where
	/// they are. Saving 1 makes the next Init start muted.
	/// </summary>
	public void JingYinMusic(){
		isJingYin = 1;
		PlayerPrefs.SetInt (jingYinKey, isJingYin);
		musicSource.mute = true;
		tapSource01.mute = true;
		hitSource01.mute = true;
		hitSource02.mute = true;
		hitSource03.mute = true;
		hitSource04.mute = true;
		hitSource05.mute = true;
		hitSource06.mute = true;
		jiNengSource01.mute = true;
		bossSource01.mute = true;
		huiFuSource01.mute = true;
		playerSource_GongJi.mute = true;
		playerSource_JiNeng.mute = true;
		playerSource_ShouShang.mute = true;
		playerSource_SiWang.mute = true;
	}
	/// <summary>
	/// Saves 0, so sound stays on at the next start.
	/// </summary>
	public void HuiFuMusic(){
		isJingYin = 0;
		PlayerPrefs.SetInt (jingYinKey, isJingYin);
		musicSource.mute = false;
		tapSource01.mute = false;
		hitSource01.mute = false;
		hitSource02.mute = false;
		hitSource03.mute = false;
		hitSource04.mute = false;
		hitSource05.mute = false;
		hitSource06.mute = false;
		jiNengSource01.mute = false;
		bossSource01.mute = false;
		huiFuSource01.mute = false;
		playerSource_GongJi.mute = false;
		playerSource_JiNeng.mute = false;
		playerSource_ShouShang.mute = false;
		playerSource_SiWang.mute = false;
	}
}
