/*
 * Runs one gull as a state machine on currentState (0 standing, 1 soaring, 2 flying, 3 landing),
 * dispatching to animation, motion, soar, fly and land components on the same object.
 * PretendYoureSmart repeats at a per-gull interval for flaps and random departures, while
 * BewareOfAvatar polls only while standing. Every transition goes through SetState.
 */
using UnityEngine;

public class Gull_behaviour : MonoBehaviour
	{

	public Transform avatarT;
	Gull_anim animS;
	Gull_motion moveS;
	Gull_soar soarS;
	Gull_fly flyS;
	Gull_land landS;
	Transform gullT;
	public int currentState;
	float flapInterval;
	float flapChance;
	float flapTime;
	float distanceToAvatar;

	void Awake()
	{
	animS = (Gull_anim)GetComponent(typeof(Gull_anim));
	moveS = (Gull_motion)GetComponent(typeof(Gull_motion));
	soarS = (Gull_soar)GetComponent(typeof(Gull_soar));
	flyS = (Gull_fly)GetComponent(typeof(Gull_fly));
	landS = (Gull_land)GetComponent(typeof(Gull_land));
	gullT = transform;
	// InvokeRepeating in Start reads this value once, so later changes do not retime it.
	flapInterval = Random.Range(5f,10f);
	flapChance = Random.Range(0.1F,0.6f);
	}
	
	void Start()
	{
	InvokeRepeating("PretendYoureSmart",2,flapInterval);
	InitStill();
	}
	
	void Update()
	{
		// Cached each frame for the timed checks, which run outside Update.
		distanceToAvatar = Vector3.Distance(avatarT.position,gullT.position);
		DevControl();
	}

	public void SetState(int ID)
	{
		// The animation is chosen from the old state before currentState is overwritten; other
		// transitions, such as landing to standing, start no coroutine here.
		if (currentState == 0){
			if (ID == 1 || ID == 2) {
		animS.StartCoroutine(animS.StartFlying());}
		}
		else if (currentState == 1 || currentState == 2) {
		if (ID == 0) {animS.StartCoroutine(animS.StopFlying());}
		if (ID == 3) {animS.StartLanding();}
		}
		currentState = ID;
		
		if (currentState == 0) { InitStill();}
		else {StopStill();}
	}
	
	public void InitStill()
	{
	animS.Still();
	// Runs every 0.4 s and only while standing; StopStill cancels it, and runs first here so
	// standing again does not double it.
	StopStill();
	InvokeRepeating("BewareOfAvatar",0.4f,0.4f);
	}
	
	public void StopStill()
	{
	CancelInvoke("BewareOfAvatar");
	}
	
	public void BewareOfAvatar()
	{
	// Two rolls must both pass: an 80% base chance, and a random value above distance times 0.1.
	// At 5 units this gives 0.8 × 0.5 = 40%; at 10 units or more the gull never soars.
	if (Random.value < 0.8f && Random.value > distanceToAvatar*0.1f) {
		SoarAway();
		}
	}
	
	
	public void PretendYoureSmart()
	{
	// Landing gulls skip idle flaps, and so does any gull 70 or more units from the avatar.
	if (currentState != 3 && distanceToAvatar < 70) {
		FlapOnceInAWhile();
		}
	if (currentState == 0 && Random.value < 0.1f) {
		SoarAway();
	}
	
	if (currentState == 1 && Random.value < 0.05f) {
		FlyAway();
	}
	}
	
	public void FlapOnceInAWhile()
	{
	if (currentState == 0) {
		if (Random.value < flapChance) {
			flapTime = Random.Range(1f,3f);
			moveS.Hop(flapTime);
			animS.StartCoroutine(animS.FlapWhileStanding(flapTime));
			}
		}
	else
	if (currentState == 1) {
		if (Random.value < flapChance) {
			flapTime = Random.Range(1f,3f);
			moveS.Fly(flapTime);
			animS.StartCoroutine(animS.FlapWhileFlying(flapTime));
			}
		}
	else if (currentState == 2) {
		if (Random.value < flapChance) {
			flapTime = Random.Range(1f,3f);
			moveS.Fly(flapTime);
			animS.StartCoroutine(animS.FlapWhileFlying(flapTime));
			}
		}
	}


	public void SoarAway()
	{
	SetState(1);
	soarS.Go();
	}
	
	public void FlyAway()
	{
	SetState(2);
	soarS.Ho();
	flapTime = Random.Range(1f,3f);
	animS.StartCoroutine(animS.FlapWhileFlying(flapTime));
	flyS.Go();
	}
	
	public void StartLanding()
	{
	SetState(3);
	soarS.Ho();
	landS.Go();
	}
	
	public void Landed()
	{
	SetState(0);
	landS.Ho();
	}

	public void DevControl()
	{
	//Ordinary, standing
	if (Input.GetKeyUp("i")) {SetState(0);}
	//Soaring
	if (Input.GetKeyUp("o")) {SetState(1);}
	//Flying
	if (Input.GetKeyUp("p")) {SetState(2);}
	}

}
