/*
 * Central sound player. Awake builds one AudioSource per assigned clip on this GameObject. Other
 * code then triggers those sources through playMusic's integer codes, playButtonClickSound or
 * stopWalkingSound. Every play path checks the shared StaticVariables.soundsEnabled flag first, so
 * muting applies everywhere. Most effect codes skip Play while their source is still sounding, so
 * a repeated trigger does not restart a clip partway through.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
	
	public AudioClip HowlingClip;
	public AudioClip DeerDeathClip;
	
	public AudioClip bgMusic;
	public AudioClip tigerAttackClip;
	public AudioClip CrocodileAttackClip;
	public AudioClip LevelCompleteClip;
	public AudioClip LevelFailClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip tigerDeathClip;
	public AudioClip smallAttackClip;
	public AudioClip runClip;
	public AudioClip waterSplashClip;
	public AudioClip crashClip;
	public AudioClip HorseDeathClip;
	public AudioClip ZebraDeathClip;
	public AudioClip ElephantClip;
	
	private AudioSource HowlingSource;
	private AudioSource DeerDeathSource;
	
	private AudioSource HorseDeathSource;
	private AudioSource ZebraDeathSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource tigerAttackSource;
	private AudioSource CrocodileAttackSource;
	private AudioSource LevelCompleteSource;
	private AudioSource LevelFailSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource tigerDeathSource;
	private AudioSource smallAttackSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource waterSplashSource;
	private AudioSource ElephantSource;
	
	// Use this for initialization
	void Start () {
		// Resets time scale to normal speed when this component starts, so a scene entered with
		// time scale 0 runs again.
		Time.timeScale=1;
		
	}
	
	/// <summary>
	/// Each call adds a new AudioSource component, so every clip gets its own source and several
	/// sounds can overlap. The component stays on this GameObject for its lifetime.
	/// </summary>
	AudioSource getAudioSource(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource source=this.gameObject.AddComponent<AudioSource>();
		source.clip=clip;
		source.loop=loop;
		source.playOnAwake=playAwake;
		source.volume=vol;
		
		return source; 
	}
	
	/// <summary>
	/// Sources are created here in Awake, so they exist before Start-time calls from objects loaded
	/// with this one. Volumes are fixed once here: the background music loops, and the run sound is
	/// kept quiet at 0.1.
	/// </summary>
	void Awake ()
	{
		bgMusicAudioSource = getAudioSource(bgMusic,true, true, 0.5f);
		tigerAttackSource=getAudioSource(tigerAttackClip,false,false, 1.0f);
		CrocodileAttackSource = getAudioSource(CrocodileAttackClip,false,false, 3.0f); 
		LevelCompleteSource = getAudioSource(LevelCompleteClip,false, false, 1.0f);
		LevelFailSource = getAudioSource(LevelFailClip,false, false, 1.0f);
		eatingSource = getAudioSource(eatingClip,false, false, 0.5f);
		tigerDeathSource=getAudioSource(tigerDeathClip,false, false, 1.0f);
		smallAttackSource=getAudioSource(smallAttackClip,false, false, 1.0f);
		runSource=getAudioSource(runClip,false, false, 0.1f);
		waterSplashSource=getAudioSource(waterSplashClip,false, false, 1.0f);
		crashSource=getAudioSource(crashClip,false, false, 1.0f);
		
		HowlingSource = getAudioSource(HowlingClip,false, false, 1.0f);
		ElephantSource = getAudioSource(ElephantClip,false, false, 1.0f);
		
		DeerDeathSource = getAudioSource(DeerDeathClip,false, false, 1.0f);
		HorseDeathSource = getAudioSource(HorseDeathClip,false, false, 1.0f);
		ZebraDeathSource = getAudioSource(ZebraDeathClip,false, false, 1.0f);
		
		buttonClickSource=getAudioSource(buttonClick,false, false, 1.0f);
		
	}
	
	/// <summary>
	/// Dispatches by code: 0 tiger attack, 1 crocodile, 2 eating, 3 level complete, 4 level fail, 5
	/// to 9 and 11 to 15 the other effects, -1 starts and -2 stops background music. A code with no
	/// branch, such as 10, does nothing. A guarded code whose source is already playing also falls
	/// through and does nothing.
	/// </summary>
	public void playMusic(int soundCode)
	{
		if(StaticVariables.soundsEnabled==true)
		{
			if(soundCode == 0 && !tigerAttackSource.isPlaying)
			{
				tigerAttackSource.Play();
			}
			else if(soundCode == 1 && !CrocodileAttackSource.isPlaying)
			{
				CrocodileAttackSource.Play();
			}
			else if(soundCode == 3 && !LevelCompleteSource.isPlaying) 
			{
				LevelCompleteSource.Play();
			}
			else if( soundCode == 4 && !LevelFailSource.isPlaying )
			{
				LevelFailSource.Play();
			}
			else if(soundCode == 2) 
			{
				// Eating has no isPlaying check, so a second call restarts the clip from its
				// beginning.
				eatingSource.Play();
			}
			else if(soundCode == -1) //Start background music
			{
				// Also unguarded: sending -1 while the music plays restarts the loop from the
				// start.
				bgMusicAudioSource.Play();
			}else if(soundCode == 5)
			{
				if(!tigerDeathSource.isPlaying)
				tigerDeathSource.Play();
			}
			else if(soundCode == 6)
			{
				if(!smallAttackSource.isPlaying)
					smallAttackSource.Play();
			}
			else if(soundCode == 7)
			{
				if(!runSource.isPlaying)
					runSource.Play();
			}
			else if(soundCode == 8)
			{
				if(!waterSplashSource.isPlaying)
					waterSplashSource.Play();
			}
			else if(soundCode == 9)
			{
				if(!crashSource.isPlaying)
					crashSource.Play();
			}
			
			
			else if(soundCode == 11)
			{
				if(!HowlingSource.isPlaying)
					HowlingSource.Play();
			}
			
			else if(soundCode == 12)
			{
				if(!DeerDeathSource.isPlaying)
					DeerDeathSource.Play();
			}
			
			else if(soundCode == 14)
			{
				if(!HorseDeathSource.isPlaying)
					HorseDeathSource.Play();
			}
			
			else if(soundCode == 15)
			{
				if(!ZebraDeathSource.isPlaying)
					ZebraDeathSource.Play();
			}
			
			else if(soundCode == 13)
			{
				if(!ElephantSource.isPlaying)
					ElephantSource.Play();
			}
		}
		// This check sits outside the soundsEnabled block, so music can be stopped even while
		// sounds are disabled.
		if(soundCode == -2) //Stop background music
		{
			bgMusicAudioSource.Stop();
		}
	}
	
	public void playButtonClickSound()
	{
		if(StaticVariables.soundsEnabled==true)
		{
			buttonClickSource.Play();
		}
	}
	
	public void stopWalkingSound()
	{
			// Stops both sources unconditionally, without checking soundsEnabled. Stopping a
			// source that is not playing has no effect.
			tigerAttackSource.Stop();
			runSource.Stop();
	}
	
}
