using UnityEngine;

public class WaveInit : MonoBehaviour
{
	public void Start ()
	{
		// parent home to Waves
		Transform wavesT = transform.Find ("/Waves");
		transform.parent = wavesT;
	}
	
	public void InitWave ()
	{
		// home to shore initial position
		Transform shoreT = transform.Find ("/Shore");
		transform.position = shoreT.position;
	}
}
