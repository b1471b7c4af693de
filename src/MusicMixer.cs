/*
 * Creates one silent, looping AudioSource child for each clip and fades each track toward a
 * requested volume. Music records whether a track should play and at what volume, and TrackFader
 * reads those arrays on every fixed step. When a track starts, Music moves its playback position
 * to match a track already playing in the same group. mTracks, lengths and mGroups must already
 * have at least one slot per clip before Awake runs.
 */
using UnityEngine;

public class MusicMixer : MonoBehaviour
{
	public AudioClip[] mClips;
	public MusicGUI mGUI;
	public AudioSource[] mTracks;
	public int[] mGroups;
	public bool[] playing;
	public float[] volumes;
	public int[] lengths;
	
	public void Awake () {CreateTracks();}
	public void Start () {if (mTracks != null && mGUI) mGUI.GeneralMessage();}
	
	public void FixedUpdate ()
	{
		TrackFader();
	}
	
	public void CreateTracks ()
	{
		int i = 0;
		string groupString = null;
		int group = 0;
		int mG = 0;
		foreach (AudioClip mClip in mClips)
		{
			GameObject mTrackObj = new GameObject ("Music Track "+i);
				mTrackObj.transform.parent = transform;
			AudioSource mAudio = mTrackObj.AddComponent<AudioSource>();
				mAudio.clip = mClip;
				mAudio.playOnAwake = false;
				mAudio.loop = true;
				mAudio.volume = 0;
				mAudio.bypassEffects = true;
				mAudio.ignoreListenerVolume = true;
				mAudio.priority = 0;
			mTracks[i] = mAudio;
			
			// set the lengths
				lengths[i] = mClip.samples;
			
			// set the groups
			string thisGroupString = mClip.name.Substring(0,mClip.name.IndexOf(" "));
			// A group is a run of consecutive clips whose names share the text before the first
			// space, and numbering starts at 1. For clips "Sea A", "Sea B" and "Wind A" the groups
			// are 1, 1 and 2. A name with no space makes Substring throw.
			if (thisGroupString != groupString)
			{
				groupString = thisGroupString;
				group ++;
			}
			mGroups[mG] = group;
			mG ++;
			
			i ++;
		}
	}
	
	public void Music (int mTrackID, bool mPlay, float mVolume)
	{
		AudioSource track = mTracks[mTrackID];
		
		// playing ?
		if (mPlay)
		{
			if (!track.isPlaying)
			{
				track.Play();
				track.volume = 0;
			}
			int group = mGroups[mTrackID];
			int i = 0;
			bool findLength = false;
			foreach (AudioSource mT in mTracks)
			{
				if(!findLength && group == mGroups[i] && mT.isPlaying)
				{
					int timeSamples = mT.timeSamples;
					int length = lengths[mTrackID];
					// This wraps another track's position into this clip's length. For example,
					// 250000 samples against a length of 100000 gives 50000.
					if (length < timeSamples) timeSamples = (int)(timeSamples - Mathf.Floor(timeSamples/length)*length);
						track.timeSamples = timeSamples;
						findLength = true;
				}
				i ++;
				
			}
		}
		
		// for track faider
		playing[mTrackID] = mPlay;
		volumes[mTrackID] = mVolume;
	}
	
	public void TrackFader ()
	{
		float fadeSpeed = 0.005f;
		int i = 0;
		// Each fixed step moves a volume by 0.005, so a fade from 0 to 1 takes 200 steps.
		foreach (AudioSource mT in mTracks)
		{
			float vol = mT.volume;
			float tgtVol = volumes[i];
			if (mT.isPlaying)
			{
				if (playing[i])
				{
					if (vol != tgtVol)
					{
						if (vol < tgtVol)
							mT.volume = Mathf.Clamp(vol+fadeSpeed, 0, tgtVol);
						else
							mT.volume = Mathf.Clamp01(vol-fadeSpeed);
					}
				}
				else
				{
					if (vol > 0)
						mT.volume = Mathf.Clamp01(vol-fadeSpeed);
					else if (i >= 9 && i <= 16)
						mT.Pause();
					else
						mT.Stop();
				}
			}
			else
			{
				// A source that is not playing but still has a target above zero is started again
				// through Music.
				if (tgtVol > 0)
					Music(i,true,tgtVol);
			}
					
			i ++;
		}
	}
}
