/*
 * Builds a fixed pool of waves and matching thought objects at start and keeps the wave center
 * level with a point in front of the camera. Each wave is started through Wave_init.Go and then
 * runs its own cycle. Index i links wave i to thought i, and WaveThought relies on that link to
 * bind a phrase to a wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveCenter : MonoBehaviour
{
	public GameObject waveP;
	public Transform wavesT;
	public BeachWetness beachWetnessS;
	public Transform inFrontOfCameraT;
	public GameObject thoughtO;
	public Transform thoughtP;
	
	private Transform waveCenterT;
	private GameObject newWave;
	private GameObject newThought;
	
	private List<Wave_FoamRelease> waves;
	private List<MoveWithWave> thoughts;
	
	public void Start ()
	{
		waveCenterT = transform;
		waves = new List<Wave_FoamRelease>();
		thoughts = new List<MoveWithWave>();
		int maximumWaves = QualitySettings.GetQualityLevel(); //0 : low, 1 : medium, ... and so forth
		// The pool size is (quality times 3 plus 9) times 2. Quality 0 gives 18 waves and quality
		// 3 gives 36.
		maximumWaves = maximumWaves * 3 + 9;
		maximumWaves = maximumWaves * 2;
		for (int i = 0; i < maximumWaves; i++)
		{
			newWave = (GameObject)Instantiate (waveP);
			newWave.transform.parent = wavesT;
			newWave.name = "Wave "+i;
			newWave.GetComponent<Wave_init>().Go(waveCenterT, beachWetnessS);
			waves.Add(newWave.GetComponent<Wave_FoamRelease>());
			
			newThought = (GameObject)Instantiate (thoughtO);
			newThought.transform.parent = thoughtP;
			newThought.transform.localPosition = Vector3.zero;
			newThought.name = "Thought "+i;
			thoughts.Add(newThought.GetComponent<MoveWithWave>());
		}
	}
	
	public void Update ()
	{
		// Only z follows the camera marker, so x and y of the center stay where they were placed.
		float cameraPos = inFrontOfCameraT.position.z;
		Vector3 centerPos = waveCenterT.position;
			centerPos.z = cameraPos;
			waveCenterT.position = centerPos;
	}
	
	public MoveWithWave WaveThought (int waveID, string thisPhrase)
	{
		// waveID must be below the pool size, or the list indexer throws.
		MoveWithWave thisThought = thoughts[waveID];
		Wave_FoamRelease thisWave = waves[waveID];
		thisThought.Init(thisWave, thisPhrase);
		return thisThought;
	}
	
	public void HideThoughts ()
	{
		foreach (MoveWithWave thisThought in thoughts)
			thisThought.Finit();
	}

}
