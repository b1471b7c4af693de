/*
 * Crossfades between the gull's animation clips and pairs each step with a Gull_init appearance
 * index of 0, 1 or 2. Still acts at once. The other sequences are coroutines that Gull_behaviour
 * starts, and they step through clips with fixed waits. StartFlying sets the flying flag, and
 * StopFlying and StartLanding clear it. FlapWhileStanding reads that flag so that a standing flap
 * gives way to a takeoff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Gull_anim : MonoBehaviour
	{

	public Animation gullA;
	Gull_init initS;
	bool flying;

	void  Awake()
	{
	initS = (Gull_init)GetComponent(typeof(Gull_init));

		// Each gull gets its own flap speed, from 8 to 12 times normal, so flock members flap at
		// different rates.
		gullA.animation["flap"].speed = Random.Range (8f,12f);
	}

	public void Still()
	{
		gullA.CrossFade("idle");
		initS.Appearance(0);
	}
	
	public IEnumerator StartFlying()
	{
		flying = true;
		initS.Appearance(1);
		gullA.CrossFade("take off");
		yield return new WaitForSeconds(0.3f);
		gullA.CrossFade("flap");
		yield return new WaitForSeconds(0.5f);
		gullA.CrossFade("stop flapping");
		yield return new WaitForSeconds(0.5f);
		initS.Appearance(2);
	}

	public IEnumerator StopFlying()
	{
		initS.Appearance(1);
		gullA.CrossFade("land");
		yield return new WaitForSeconds(0.5f);
		gullA.CrossFade("idle");
		initS.Appearance(0);
		flying = false;
	}

	public void StartLanding()
	{
		initS.Appearance(1);
		gullA.CrossFade("flap");
		flying = false;
	}

	public IEnumerator FlapWhileFlying(float flapTime)
	{
		initS.Appearance(1);
		gullA.CrossFade("flap");
		yield return new WaitForSeconds(flapTime);
		gullA.CrossFade("stop flapping");
		yield return new WaitForSeconds(0.5f);
		initS.Appearance(2);
	}

	public IEnumerator FlapWhileStanding (float flapTime)
	{
		initS.Appearance(1);
		gullA.CrossFade("flap");
		// flying is rechecked after each wait, so a takeoff mid-flap is never overridden by fold in or idle.
		if (!flying) {
				yield return new WaitForSeconds(flapTime);
			if (!flying) { 
				gullA.CrossFade("fold in");
				yield return new WaitForSeconds(0.5f);
				if (!flying) {
					gullA.CrossFade("idle");
					initS.Appearance(0);
				}
			}
		}
	}
}
