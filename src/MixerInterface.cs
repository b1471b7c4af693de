using UnityEngine;

public class MixerInterface : MonoBehaviour {

	public MusicMixer	mixer;

	public void Awake() {			//find mixer
		FindMixer();
	}

	public void FindMixer () {
		GameObject mixerGO = GameObject.Find ("/Music/-music mixer JS");			//in exterior scene
		if (!mixerGO) mixerGO = GameObject.Find ("/_dev/Music/-music mixer JS");
		
		if (!mixerGO) gameObject.active = false;					//in the interior scene where the mixer is neither
		if (mixerGO) mixer = mixerGO.GetComponent<MusicMixer>();	
	}

	public void SetVolume (int trackID, float mVolume) {
		mixer.volumes[trackID] = mVolume;
	}

	public void PlayTrack (int trackID, bool playNow, float mVolume) {
		mixer.Music (trackID, playNow, mVolume);
	}

	public void StopAll () {
		// Looks the mixer up again if it was not set.
		if (!mixer) FindMixer();
		int i;
		for (i=0; i < mixer.mTracks.Length; i++) {		//fade out music
			mixer.Music (i, false, 0);
		}
	}
}
