/*
 * Runs the approach stage of a wave. After a random start delay, the wave is placed near the wave
 * center, its head and body animations play at one shared random speed, and Update watches the
 * head. When the head's local x reaches zero, it hands off to Wave_init.FoamRelease and goes idle
 * until Go is called again.
 */
using System.Collections;
using UnityEngine;

public class Wave_HeadNot : MonoBehaviour
{
	public GameObject headO;
	public Animation waveA;
	public Transform foamT;
	public GameObject foamWetnessO;
	public Wave_init initS;
	
	private Animation headA;
	private Transform headT;
	
	private Transform waveCenterT;
	private Transform waveT;
	public float breadth; //the beach is longer and longer towards the remote side.
	
	private Transform avatarT;
	private Transform shoreT;
	
	private float randomSpeed;

	public void Awake ()
	{
		headA = headO.animation;
		headT = headO.transform;
		waveT = transform;
		// A leading slash makes Find search from the scene root by full path.
		avatarT = transform.Find ("/Avatar");
		shoreT = transform.Find ("/Shore/Shore Line");
		enabled = false;
	}
	
	public void Ho ()
	{
		enabled = false;
	}
	
	public IEnumerator Go (Transform waveCenter)
	{
		waveCenterT = waveCenter;
		foamT.localScale = Vector3.zero;
		// A first delay of 0 to 10 seconds spreads the waves' start times; later cycles wait only
		// 0 to 2 seconds.
		yield return new WaitForSeconds(Random.Range(0f, 10f));
		StartCoroutine(Go());
	}
	
	public IEnumerator Go ()
	{
		foamT.localScale = Vector3.zero;
		headA.Rewind();
		waveA.Rewind();
		headO.SetActiveRecursively(false);
		yield return new WaitForSeconds(Random.Range(0f, 2f));
		StartApproach();
	}
	
	public void StartApproach ()
	{
		// The breadth is 80 plus twice the avatar's x distance from the shore. For example, a
		// distance of 5 gives 90, so waves land within 90 units along z.
		breadth = 80f + Mathf.Abs(avatarT.position.x - shoreT.position.x)*2f;
		waveT.position = waveCenterT.position + new Vector3(Random.Range(-7f, -4f), 0, Random.Range(-breadth, breadth));
		headO.SetActiveRecursively(true);
		foamWetnessO.active = true;
		randomSpeed = Random.Range(1f, 2f);
		// One random speed is shared by both clips so the head and wave animations stay in step.
		headA["WaveHead"].speed = randomSpeed;
		waveA["wave"].speed = randomSpeed;
		headA.Play();
		waveA.Play();
		enabled = true;
	}

	public void Update () {HeadApproach();}
	
	public void HeadApproach ()
	{
		if (headT.localPosition.x >= 0)
		{
			initS.FoamRelease();
			enabled = false;
		}
	}
}
