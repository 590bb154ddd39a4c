/*
 * Plays scene music and sound effects through four AudioSources and keeps the music and effects
 * mute switches in static flags, so the choice carries over to every AudioManager in later scenes.
 * ToggleSetting flips a flag and its button sprite, then ChangeSettings applies the flags to the
 * sources; Start applies them as well, so a new scene opens in the stored state.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Networking.Match;

using UnityEngine.SceneManagement;


using System.Xml.Serialization;

using System.Net.Sockets;


public class AudioManager : MonoBehaviour {

	public Image[] SettingToggle;
	public Sprite[] Toggles;
	
	public static bool bgmoff;
	public static bool sfxoff;

	public bool main;

	public AudioSource BGM;
	public AudioSource Sfx;
	public AudioSource UIEff;
	public AudioSource FootstepSource;

	public AudioClip[] SceneMusic;
	public AudioClip[] ReloadSfx;
	public AudioClip[] ShootSfx;

	public AudioClip Footstep;
	public AudioClip ChooseTier;
	public AudioClip ChooseWeapon;
	public AudioClip ChooseArmor;
	public AudioClip FreeCredit;
	public AudioClip GettingHit;
	public AudioClip DeadSound;
	public AudioClip Shoot;
	public AudioClip Reload;
	public AudioClip Alarm;
	public AudioClip Count;

	void Start () {
		ChangeSettings ();
	
	}
	

	void Update () {
	
	}

	public void SetBGM(int a)
	{
		BGM.clip = SceneMusic [a];
		BGM.Play ();


	}

	public void PlayEffects(string a)
	{

		if(a=="hit"){Sfx.PlayOneShot(GettingHit);}
		else if(a=="dead"){Sfx.PlayOneShot(DeadSound);}
		else if(a=="shoot")
		{   
			// When the current shot clip is the fourth entry of ShootSfx, a new shot starts only
			// after the previous one has finished, so rapid fire does not stack copies of that
			// clip.
			if(Shoot==ShootSfx[3])
			{
				if(!Sfx.isPlaying){Sfx.PlayOneShot(Shoot);} // only play it once
		
			}
			else
			{
				Sfx.PlayOneShot(Shoot);
			}
		}

		else if(a=="reload"){Sfx.PlayOneShot(Reload);}

	}

	public void PlayFootStep()
	{
		// Checking isPlaying lets this be called every frame while moving without layering
		// footsteps.
		if (!FootstepSource.isPlaying) {
			FootstepSource.PlayOneShot (Footstep);
		}
	}
	public void StopFootStep()
	{
		if (FootstepSource.isPlaying) {
			FootstepSource.Stop ();
		}
		
	}

	public void PlayUIEffect(string a)
	{

		// Once the alarm is the looping clip, every later UI effect request is ignored.
		if (UIEff.clip == Alarm) {return;}

		if(a=="tier"){UIEff.PlayOneShot(ChooseTier);}
		else if(a=="weapon"){UIEff.PlayOneShot(ChooseWeapon);}
		else if(a=="armor"){UIEff.PlayOneShot(ChooseArmor);}
		else if(a=="credit"){UIEff.PlayOneShot(FreeCredit);}
		else if(a=="alarm"){UIEff.loop=true;UIEff.clip=Alarm;UIEff.Play();}
		else if(a=="count"){UIEff.PlayOneShot(Count);}
	}
	


	
	public void ToggleSetting(int a)
	{
		// A sprite of Toggles[0] means on; tapping switches it to Toggles[1] and sets the matching
		// off flag. Index 2 only swaps its sprite.
		if (a == 0) {
			if(SettingToggle[0].sprite==Toggles[0]){bgmoff=true; SettingToggle[0].sprite=Toggles[1];}
			else{bgmoff=false;SettingToggle[0].sprite=Toggles[0];}
		}
		else if (a == 1) {
			if(SettingToggle[1].sprite==Toggles[0]){sfxoff=true;SettingToggle[1].sprite=Toggles[1];}
			else{sfxoff=false;SettingToggle[1].sprite=Toggles[0];}
		}
		else if (a == 2) {
			if(SettingToggle[2].sprite==Toggles[0]){SettingToggle[2].sprite=Toggles[1];}
			else{SettingToggle[2].sprite=Toggles[0];}
		}

			ChangeSettings();
	}

	void ChangeSettings()
	{
		if (bgmoff == true) { BGM.mute=true; }
		else {BGM.mute=false;}
		
		// The effects switch mutes the UI and footstep sources along with Sfx.
		if (sfxoff == true) { Sfx.mute=true; UIEff.mute=true; FootstepSource.mute=true;}
		else {Sfx.mute=false; UIEff.mute=false; FootstepSource.mute=false;}
	}
}
