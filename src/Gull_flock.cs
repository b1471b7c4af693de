/*
 * Spawns the flock at a random shore spot, which also becomes the landing target, placing gulls on
 * a quality-scaled grid with an 80% chance per cell.
 */
using UnityEngine;

public class Gull_flock : MonoBehaviour
	{

	public Transform shoreT;
	Transform flockT;
	public Transform landingT;
	public GameObject gullO;
	Vector3 shoreSpot;
	
	void Start ()
	{
	shoreSpot = shoreT.position + new Vector3(0,0,Random.Range(-50f,50f));
	landingT.position = shoreSpot;
	flockT = transform;
	
	var tier = QualitySettings.GetQualityLevel();
	// Quality level 0 yields a 1 by 2 grid, and level 2 a 3 by 6 grid.
	tier = tier + 1;
	for (var i = 0; i < tier; i++) {
			for (var j = 0; j < tier * 2; j++) {
				if (Random.value < 0.8f) {
					var go = (GameObject)Instantiate(gullO);
					go.name = "Gull " + i + "-" + j;
					go.transform.parent = flockT;
					go.transform.position = shoreSpot + new Vector3(i,0,j) * Random.Range(0.4f,0.8f);
					go.transform.localEulerAngles = new Vector3(0,Random.Range(265f,275f),0);
					}	
				}
			}
	}
	
	public void AllFly ()
	{
	BroadcastMessage("FlyAway");
	}

}
