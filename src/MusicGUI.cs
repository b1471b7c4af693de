/*
 * Draws a debug panel for the music mixer with immediate-mode GUI, once GeneralMessage has enabled
 * it. Each track gets a row 20 pixels high showing its index, clip name, length, sample count, a
 * play toggle, position and volume sliders, and a slider for the mixer-controlled volume. Changing
 * the toggle or the controlled-volume slider calls mixer.Music for that track.
 */
using UnityEngine;

public class MusicGUI : MonoBehaviour {
	public MusicMixer		mixer;

	public void Awake () {
		enabled = false;
	}

	public void OnGUI() {
		ShowTracks ();
	}

	public void GeneralMessage () {			//OLD: make the mixer interface visible on a general message
		enabled = true;
	}

	public void ShowTracks () {
	//showtracks
		GUI.color = new Color (0, 0.5f, 1, 1);
		var trackID = 0;	
			// Every track needs a clip, and mixer.volumes must use the same indices as mTracks.
			foreach (AudioSource track in mixer.mTracks) {
				AudioClip clip = track.clip;
				GUI.Label (new Rect (5, (trackID ) * 20 , 15,  20), trackID.ToString());
				GUI.Label (new Rect (30, (trackID ) * 20 , 100,  20), clip.name);
				GUI.Label (new Rect (140, (trackID ) * 20 , 50,  20), clip.length.ToString());
				GUI.Label (new Rect (200, (trackID ) * 20 , 50,  20), clip.samples.ToString());
				
				var playState=GUI.Toggle (new Rect (260, (trackID ) * 20 , 20,  20), track.isPlaying, "");
	 			if (playState != track.isPlaying) {
	 				float trackVolume = 0;
	 				// Switching a track on plays it at full volume; switching it off sends volume
	 				// 0.
	 				if (playState) trackVolume = 1;
	 				mixer.Music (trackID, playState, trackVolume);
	 			}
				
				// The slider's return value is discarded, so this slider and the next only display
				// position and volume.
				GUI.HorizontalSlider (new Rect (290, (trackID ) * 20 + 6, 200, 20), track.timeSamples, 0, clip.samples);
				GUI.HorizontalSlider (new Rect (500, (trackID ) * 20 + 6, 50, 20), track.volume, 0, 1);
				
				float controlledVolume = mixer.volumes[trackID];
				var controlledVolume2 = GUI.HorizontalSlider (new Rect (560, (trackID ) * 20 + 6, 100, 20), controlledVolume, 0, 1);
				// Dragging this slider also starts the track playing at the new level.
				if (controlledVolume2 != controlledVolume) mixer.Music (trackID, true, controlledVolume2);
				
				trackID ++;
			}
	}
}
