/*
 * Drives the shared music mixer's per-track volumes toward beach target levels. On start it finds
 * the mixer by one of two scene paths. Outside interior mode it silences tracks 5 to 16, sets
 * starting targets for tracks 0, 2, 3 and 4, and ramps a master beach level up. Each physics step
 * moves mixer.volumes[i] toward beachVolumes[i] times that master level. The public setters change
 * targets and fade rates while the scene runs.
 */
using UnityEngine;

public class BeachMusic : MonoBehaviour {
	public float[]		beachVolumes;
	/// <summary>
	/// The length of this array sets how many tracks FadeVolumes walks, so beachVolumes and
	/// mixer.volumes need at least as many entries.
	/// </summary>
	public float[]		fadeFactors;		//0.02 = slow, 0.3 = fast

	public MusicMixer	mixer;
	public float		beachVolume;
	public bool			interior;
	/// <summary>
	/// Stays 0 in interior mode, is 1 while the master level ramps up, and becomes 2 once it
	/// reaches 1.
	/// </summary>
	private int			waves;

	public void Start () {		//update music
		FindMixer ();
		if (interior) beachVolume = 1.0f;				//interior: full beach volume
		else {
			waves = 1;
			StopPrevious ();
			StartBeachTracks();
		}
	}

	public void FixedUpdate () {
		if (waves == 1) FadeInWaves();
		FadeVolumes();
	}

	public void FindMixer () {		//find mixer
		GameObject mixerGO = GameObject.Find ("Music/-music mixer JS");			//in exterior scene
		if (!mixerGO) mixerGO = GameObject.Find ("/_dev/Music/-music mixer JS");
		
		// If neither path exists, the object is deactivated, which keeps FixedUpdate from reaching
		// FadeVolumes without a mixer.
		if (!mixerGO) gameObject.active = false;					//in the interior scene where the mixer is neither
		if (mixerGO) mixer = mixerGO.GetComponent<MusicMixer>();	
	}

	public void StopPrevious () {
		if (mixer)													//mute some tracks that are used by all scenes or dev scene
			for (int i = 5; i < 17; i++) mixer.Music (i, false, 0);
	}

	public void StartBeachTracks () {
			beachVolumes[0] = 0; fadeFactors[0] = 0.3f;				//start with water + waves with light fade
			beachVolumes[2] = 0; fadeFactors[2] = 0.02f;
			beachVolumes[3] = 1; fadeFactors[3] = 0.1f;				//volume 'ramp up'
			fadeFactors[4] = 0.03f;
	}

	public void FadeInWaves () {
			// Adds 0.1 per fixed step, so starting from 0 the level reaches 1 after about ten
			// steps and is then pinned there.
			beachVolume += 0.1f;										//fade in waves towards 1
			if (beachVolume >= 1) {
				beachVolume = 1;
				waves = 2;
			}
	}

	public void FadeVolumes () {
		var volumeID = 0;
		foreach (float fadeFactor in fadeFactors ) {
			// The step size is a tenth of the fade factor; for example, 0.3 moves 0.03 per step,
			// so a track fades from 0.5 to 0 in about 17 steps.
			var delta = fadeFactor * 0.1f;
			float current = mixer.volumes[volumeID];
			var target = beachVolumes[volumeID]*beachVolume;
			if (current != target) {
				float newValue;
				if (target > current) newValue = current + delta;
				else newValue = current - delta;
				// Clamping between current and target makes the last step land exactly on the
				// target instead of overshooting and swinging back.
				mixer.volumes[volumeID] = Mathf.Clamp (newValue, Mathf.Min (current, target), Mathf.Max(current, target));
			}
			volumeID ++;
		}
	}


	public void SetVolumeFade (int trackID, float mVolume, float mFade) {
		beachVolumes[trackID] = mVolume;
		fadeFactors[trackID] = mFade;
	}

	public void SetVolume (int trackID, float mVolume) {
		beachVolumes[trackID] = mVolume;
	}

	public void SetFade (int trackID, float mFade) {
		fadeFactors[trackID] = mFade;
	}

	public void SetFadeArray (int[] trackIDs, float[] mFades) {
		var mFadeID = 0;
		foreach (var trackID in trackIDs) {
			fadeFactors[trackID] = mFades[mFadeID];
			mFadeID++;
		}
	}

	/// <summary>
	/// A negative track ID skips that slot, so callers can change just one or two tracks.
	/// </summary>
	public void SetFades (int trackID1, float mFade1, int trackID2, float mFade2, int trackID3, float mFade3) {
				if (trackID1 >= 0) fadeFactors[trackID1] = mFade1;
				if (trackID2 >= 0) fadeFactors[trackID2] = mFade2;
				if (trackID3 >= 0) fadeFactors[trackID3] = mFade3;
	}

	public void SetVolumes (int trackID1, float mVolume1, int trackID2, float mVolume2, int trackID3, float mVolume3) {
				if (trackID1 >= 0) beachVolumes[trackID1] = mVolume1;
				if (trackID2 >= 0) beachVolumes[trackID2] = mVolume2;
				if (trackID3 >= 0) beachVolumes[trackID3] = mVolume3;
	}
}
