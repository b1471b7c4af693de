/*
 * Links a wave's two stages and passes wetness on to the beach. Go starts the first approach,
 * FoamRelease ends the approach and starts the foam, and HeadNot starts the next approach.
 * SendWetness hands the wetness object to BeachWetness.
 */
using UnityEngine;

public class Wave_init : MonoBehaviour
{
	public Wave_HeadNot headNotS;
	public Wave_FoamRelease foamReleaseS;
	
	public Transform foamWetnessT;
	
	public Renderer foamSurfaceR;
	public Renderer foamWetnessR;
	
	public Texture[] foamSurfaceTx;
	public Texture[] foamWetnessTx;
	
	private Transform waveCenterT;
	private BeachWetness beachS;
		
	public void Awake ()
	{
		// One index picks both textures, so foamWetnessTx must be at least as long as
		// foamSurfaceTx.
		int textureID = Random.Range(0, foamSurfaceTx.Length);
		foamSurfaceR.material.mainTexture = foamSurfaceTx[textureID];
		foamWetnessR.material.mainTexture = foamWetnessTx[textureID];
	}
	
	public void Go (Transform waveCenter, BeachWetness beach)
	{
		beachS = beach;
		waveCenterT = waveCenter;
		// The coroutine runs on headNotS and is owned by that component.
		headNotS.StartCoroutine(headNotS.Go(waveCenterT));
	}
	
	public void FoamRelease ()
	{
		headNotS.Ho();
		foamReleaseS.StartCoroutine(foamReleaseS.Go());
	}
	public void HeadNot () {headNotS.StartCoroutine(headNotS.Go());}
	
	public void SendWetness (int itemID)
	{
		beachS.Beach(foamWetnessT, itemID);
	}
}
