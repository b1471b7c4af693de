/*
 * Shows the bench renderers once the avatar is beyond 160 on z, in either direction, and fades the
 * two bench materials in over the next 20 units.
 */
using UnityEngine;

public class ShowBench : MonoBehaviour
{
	public Transform avatarT;
	public Renderer benchN;
	public Renderer benchS;
	public Renderer cyberBenchN;
	public Renderer cyberBenchS;
	public bool benchOn;
	public float benchOpacity;
	private Material benchNM;
	private Material benchSM;
	
	public void Awake ()
	{
		benchN.enabled = false;
		benchS.enabled = false;
		cyberBenchN.enabled = false;
		cyberBenchS.enabled = false;
		// Renderer.material gives this renderer its own material instance, so the alpha changes
		// below affect only these benches.
		benchNM = benchN.material;
		benchSM = benchS.material;
	}
	
	public void Update ()
	{
		float avatarZ = Mathf.Abs(avatarT.position.z);
		if (benchOn)
		{
			// The opacity is (|z| minus 160) over 20, clamped to 0 to 1. For example, z = 170
			// gives 0.5.
			benchOpacity = Mathf.Clamp01((avatarZ-160f)/20f);
			Color benchColorN = benchNM.color;
				benchColorN.a = benchOpacity;
				benchNM.color = benchColorN;
			Color benchColorS = benchSM.color;
				benchColorS.a = benchOpacity;
				benchSM.color = benchColorS;
			// At exactly 160 neither branch changes visibility.
			if (avatarZ < 160)
			{
				benchN.enabled = false;
				benchS.enabled = false;
				cyberBenchN.enabled = false;
				cyberBenchS.enabled = false;
				benchOn = false;
			}
		}
		else if (avatarZ > 160)
		{
			// X follows the avatar but is capped at 22. Y is copied from the avatar's y.
			float benchX = Mathf.Min(avatarT.position.x,22f);
			Vector3 benchPos = transform.position;
				benchPos.x = benchX;
				transform.position = benchPos;
			float benchY = avatarT.position.y;
			benchPos = transform.position;
				benchPos.y = benchY;
				transform.position = benchPos;
			benchN.enabled = true;
			benchS.enabled = true;
			cyberBenchN.enabled = true;
			cyberBenchS.enabled = true;
			benchOn = true;
		}
	}
}
