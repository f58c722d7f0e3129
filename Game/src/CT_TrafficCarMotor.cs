/*
 * Drives one pooled traffic car. StartThisCar, called by a spawn point, resets its flags, picks a
 * speed and starts a watchdog that repools it once it lags far behind the player. While the engine
 * is on, FixedUpdate moves it forward and Update casts a ray ahead. A hit ramps the speed to zero
 * and then turns the engine off. Hits from the player push it away, and under NOS they also knock
 * it out and repool it. Repool waits until the player is more than 15 units away, then deactivates
 * the car and parents it back under the pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CT_TrafficCarMotor : MonoBehaviour {

	public bool isSpecialTraffic = false;
	public float moveSpeed = 4f;
	public Transform bemperCastPoint;
	public Rigidbody mRigid;
	public Collider mCollider;
	public LayerMask groundLayer;
	public LayerMask frontLayer;
	public float groundRayRange = 10f;
	public float frontRayRange = 10f;
	public bool isEngineTurnedOn = false;
	public bool debugIsground = false;
	public bool isCarStopping;
	public bool isCheckFront = false;
	public bool isCanForcedMove = false;
	/// <summary>
	/// The only speed tween; SetMoveSpeedTo kills a running one before starting another, so two
	/// ramps never fight over moveSpeed.
	/// </summary>
	Tween movingTween;
	public CT_TrafficCarScanner trafficScanner;


	void OnEnable()
	{
		CT_Event.OnGameEndedE += OnGameEnd;
		CT_Event.OnClearAllTrafficE += this.Repool; 
	}
	void OnDisable()
	{
		CT_Event.OnGameEndedE -= OnGameEnd;
		CT_Event.OnClearAllTrafficE -= this.Repool;
	}
	void OnGameEnd(GAME_END_TYPE type)
	{
		OnCarStopped();
		Invoke("Repool",1f);
	}

	#region checkdistance

	Sequence waitAndStopCar;
	float randomLifeTime;
	bool isCanCheckDistanceToPlayer;


	/// <summary>
	/// After one second it checks every two seconds. Past 30 units it calls Repool, which waits for
	/// the 15-unit rule. The loop ends once OnCarStopped clears the flag.
	/// </summary>
	IEnumerator CheckDistanceToPlayerCar()
	{
		yield return new WaitForSeconds (1f);
		while (isCanCheckDistanceToPlayer) {
			// A Unity object tests false once destroyed, so this skips the check when the player's
			// motor is gone.
			if (CT_Controller.Instance.mMotor) {
				var distanceToPlayer = Vector3.Distance (this.transform.position, CT_Controller.Instance.mMotor.transform.position);
				if (distanceToPlayer > 30f) {
					Repool ();
				}
			}
			yield return new WaitForSeconds (2f);
		}
	}

	#endregion



	public void StartThisCar()
	{
		mCollider.enabled = true;
		trafficScanner.InitScanner (this);
		// Each start draws a new speed between 4 and 6.
		moveSpeed = Random.Range (4f, 6f);
		debugIsground = IsGrounded;
		isEngineTurnedOn = true;
		isCarStopping = false;
		isCheckFront = true;
		isCanForcedMove = true;
		isCanCheckDistanceToPlayer = true;
		StartCoroutine (CheckDistanceToPlayerCar ());
	}

	public void StopThisCar(float animTime = 0.45f)
	{
		// The guard keeps a stopping car from restarting its ramp and ignores cars whose engine is
		// already off.
		if (isEngineTurnedOn && !isCarStopping) {
			isCarStopping = true;
			// When the ramp ends, OnCarStopped turns the engine off, which halts both Move and
			// CheckFront.
			SetMoveSpeedTo (0, animTime, OnCarStopped);
		}
	}

	void OnCarStopped()
	{
		isCarStopping = false;
		isEngineTurnedOn = false;
		isCanCheckDistanceToPlayer = false;
	}


	public void Repool()
	{
		// Coroutines can't start on an inactive object, so an inactive car is parented back at
		// once.
		if (this.gameObject.activeInHierarchy) {
			StartCoroutine (CheckDistanceToPlayerCarAndPool ());
		} else {
			this.gameObject.SetActive (false);
			this.transform.SetParent (CT_TrafficCarPool.Instance.transform);
		}
	}
	/// <summary>
	/// Polls every second, e.g. at 10 units it keeps waiting and at 16 it is put away. A missing
	/// player motor ends it at once.
	/// </summary>
	IEnumerator CheckDistanceToPlayerCarAndPool()
	{
		bool checking = true;
		while (checking) {
			if (CT_Controller.Instance.mMotor) {
				var distanceToPlayer = Vector3.Distance (this.transform.position, CT_Controller.Instance.mMotor.transform.position);
				if (distanceToPlayer > 15f) {
					this.gameObject.SetActive (false);
					this.transform.SetParent (CT_TrafficCarPool.Instance.transform);
					checking = false;
					break;
				}
			} else {
				this.gameObject.SetActive (false);
				this.transform.SetParent (CT_TrafficCarPool.Instance.transform);
				checking = false;
				break;
			}
			yield return new WaitForSeconds (1f);
		}
	}

	void CheckFront()
	{
		if (isCheckFront) {
			RaycastHit hit;
			if (Physics.Raycast (bemperCastPoint.position, transform.forward, out hit, frontRayRange, frontLayer.value)) {
				// Clearing isCheckFront allows just one stop per start; only StartThisCar sets it
				// again.
				isCheckFront = false;
				// A hit on a TAG_EDITOR object gets the slower 0.7-second ramp instead of 0.45.
				if (hit.collider.CompareTag (GameParam.TAG_EDITOR)) {
					StopThisCar (0.7f);
				} else {
					StopThisCar (0.45f);
				}
			}
		}
	}

	void FixedUpdate()
	{
		if(isEngineTurnedOn) Move ();
	}

	void Update()
	{ 
		if(isEngineTurnedOn) CheckFront ();
	}

	void SetMoveSpeedTo (float target, float animtime, System.Action onFullyStopped = null)
	{ 
		if (movingTween != null && movingTween.IsActive ()) {
			movingTween.Kill ();
		}
		// The getter and setter let the tween write moveSpeed directly, and InSine makes the
		// slowdown gentle at first and steepest near the end.
		movingTween = DOTween.To (() => { 
			return moveSpeed; 
		}, x => {
			moveSpeed = x;
		}, target, animtime).SetEase (Ease.InSine);

		if (onFullyStopped != null) {
			movingTween.OnComplete (() => {
				onFullyStopped ();
			});
		}
	}

	void Move()
	{
		debugIsground = IsGrounded;
		// For example, speed 5 with a 0.02 fixed step moves the car 0.1 units each physics step.
		Vector3 step = transform.forward * moveSpeed * Time.fixedDeltaTime;
		if (IsGrounded) {
			mRigid.MovePosition (mRigid.position + step);
		}
	}

	public bool IsGrounded
	{
		get {
			bool grounded = true;
			// Grounding depends only on world height: y 0.5 counts as grounded, y 1.0 does not, so
			// a tossed car keeps its engine on but stays put until it is back below 1.
			if (transform.position.y >= 1f) {
				grounded = false;
			}
			return grounded;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (isSpecialTraffic)
			return;
		
		// WaitCanForced clears this for two seconds after each player hit, so one contact can't
		// add impulses every frame.
		if (!isCanForcedMove)
			return;
		
		if (collision.gameObject.CompareTag (GameParam.TAG_PLAYER)) {
			WaitCanForced ();
			// Points from the player to this car, so the push carries it away from the impact.
			var force = transform.position - collision.transform.position;
			if (CT_Controller.Instance.IS_NOS) {
				force.y = 2;
				OnByeBye ();
			} else {
				// The vertical part becomes the ratio TRAFFIC_HIT_FORCE / MAX_HIT_FORCE before the
				// whole vector is scaled by TRAFFIC_HIT_FORCE below.
				force.y = CT_Controller.Instance.TRAFFIC_HIT_FORCE / GameParam.MAX_HIT_FORCE;
			}
			mRigid.AddForce (force * CT_Controller.Instance.TRAFFIC_HIT_FORCE, ForceMode.Impulse);
			// The same vector serves as the torque axis, so the spin follows the push direction.
			mRigid.AddTorque (force * CT_Controller.Instance.TRAFFIC_HIT_TORQUE, ForceMode.Impulse);
			CT_Event.HitTraffic ();
		}
	}

	void WaitCanForced()
	{
		isCanForcedMove = false;
		DOTween.Sequence ().InsertCallback (2f, () => {
			isCanForcedMove = true;
		});
	}

	void OnByeBye()
	{
		// The collider is off for half a second so the car passes out of the player's way. Its
		// engine stops now and it is repooled after three seconds.
		mCollider.enabled = false;
		OnCarStopped ();
		var onbyebye = DOTween.Sequence ();
		onbyebye.InsertCallback (0.5f, () => {
			mCollider.enabled = true;
		});
		onbyebye.InsertCallback (3f, () => {
			Repool ();
		});
	}

}
