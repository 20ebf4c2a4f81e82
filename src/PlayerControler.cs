/*
 * Moves an endless-runner character along a path that CheckPointsMain supplies, and maps swipes
 * and device tilt to jumps, ducks, dives, turns and stumbles. Each physics step first sets the
 * forward speed. It then advances along the path and offsets the player sideways by tilt. A
 * downward linecast snaps the player to the ground, or the code integrates jump or dive height
 * while airborne. Update only reads input into flags and a one-slot queue, which the next
 * FixedUpdate consumes. Nothing runs until waitStart sets _Active one second after StartGame, and
 * OverGame stops it again; a coroutine started in Start checks for obstacles ahead once per second
 * to raise tutorial prompts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so that other scripts can read it from their own Start.
	/// </summary>
	public static PlayerControler instance;

	public LayerMask _LayerMask;
	public LayerMask _MapStream;
	public LayerMask _LayerObstruct;
	public LayerMask _LayerNodeDie;
	public Text _Text;
	public GameObject _UnDie;
	public GameObject _Defence;
	public GameObject _Magnet;
	public GameObject _Fly;
	public GameObject _Duck;
	public Transform _Rotation;

	public InputField _input;
	public InputField _input1;

	private Transform tPlayer;
	private Animation aPlayer;

	private Transform tPlayerSidesCollider;
	private Transform tFrontCollider;
	private Vector3 v3FrontColliderDefaultScale;
	private Vector3 v3SidesColliderDefaultScale;
	private Transform tBlobShadowPlane;
	private float fCurrentAngle;

	private CheckPointsMain hCheckPointsMain;

	private Transform tPlayerRotation;

	private float fCurrentHeight;

	/// <summary>
	/// Ground height plus 4 from the latest ground linecast, or -10000 when no ground was found or
	/// the player is dead; landing tests compare the airborne height against it.
	/// </summary>
	public float fContactPointY;

	/// <summary>
	/// Integrated by setCurrentJumpHeight and setCurrentDiveHeight and clamped to ±fJumpPush.
	/// </summary>
	private float fCurrentUpwardVelocity;

	//negative strafe is left ,positive is right
	private float fHorizontalDistance;

	private Vector3 CurrentDirection;
	private bool bInAir;

	/// <summary>
	/// Set by input in Update and consumed by the next FixedUpdate, so a jump always begins inside
	/// a physics step.
	/// </summary>
	private bool bJumpFlag;

	private bool bInTrip;
	public bool bInJump;

	private bool bInDuck;

	private bool bDiveFlag;

	/// <summary>
	/// Set when a jump starts and cleared on the first grounded step, which re-arms
	/// JumpAnimationFirstTime.
	/// </summary>
	private bool bExecuteLand;

	/// <summary>
	/// Result of the ground linecast. Its point is the origin of the stream, obstacle and node-die
	/// linecasts, and its normal tilts the shadow; SetTransform and the tutorial checks read the
	/// value left by the previous step.
	/// </summary>
	private RaycastHit hitInfo;
	private RaycastHit hitObstruct;
	private bool bGroundhit;

	private bool bControlsEnabled = true;
	private bool swipeControlsEnabled = true;

	private float fJumpPush = 20;
	public float fCurrentWalkAccleration = 100;
	private float fForwardAccleration;
	/// <summary>
	/// Reset to 0 in Start and waitStart; SetTransform replaces it each step with the value
	/// CheckPointsMain returns.
	/// </summary>
	private float fCurrentDistanceOnPath = 19;
	/// <summary>
	/// Gravity used by setCurrentJumpHeight, in height-velocity units per second.
	/// </summary>
	private float getAccleration()
	{
		return 50f;
	}
	/// <summary>
	/// Makes the jump or fly animation restart only once per airborne phase.
	/// </summary>
	private bool JumpAnimationFirstTime = true;
	public float fStartingWalkSpeed = 150f;
	public float fEndingWalkSpeed = 230f;

	public float fCurrentWalkSpeed;
	private float fCurrentForwardSpeed;
	private float fTempWalkSpeed;
	private float fJumpForwardFactor;
	private bool bMouseReleased = true;

	private bool bDirectionQueueFlag;
	
	/// <summary>
	/// One swipe kept while its action can't run yet; SwipeMovementControl replays it while
	/// bDirectionQueueFlag is set.
	/// </summary>
	private SwipeControls.SwipeDirection directionQueue;

	private SwipeControls swipeLogic;
	#region Run state and references
	public float _DistanceForward;
	/// <summary>
	/// Bound on the sideways offset. Tilt input is clamped to ±(max+1), but
	/// calculateHorizontalPosition clamps the offset itself to ±max.
	/// </summary>
	public float _DistanceForwardMax = 15f;
	public float _SpeedFoward = 1;
	public float _SpeedPlayerToward;
	/// <summary>
	/// While true, left and right swipes choose a turn direction instead of stumbling.
	/// </summary>
	public bool _CheckTurn;
	public StrafeDirection _TurnDirection;
	/// <summary>
	/// While true, SetTransform returns at once and the player's position freezes.
	/// </summary>
	bool _IsStafe;
	private GameController _GameController;
	public bool _IsDefence;
	public bool _IsEvict;
	public bool _IsFly;
	public bool _IsUndie;
	public float _SpeedRotationDefaul;
	public GameObject _EffectDuck;
	private float _SpeedRotation;
	private SoundPlayerControler _SoundPlayer;
	private SoundEnemyController _SoundEnemyController;
	private SoundObstructController _SoundObstruct;
	private EnemyController _EnemyController;
	private bool _Active;
	private CameraController1 _cameraController;
	private PatchesRandomizer _PathchesRandom;
	private TutorialManager _Tuto;
	#endregion
    void Awake()
    {
        instance = this;
    }
    void Start()
	{
		_GameController = GameController.instance;
		tPlayer = transform;
		tPlayerRotation = gameObject.transform.Find("PlayerRotation");
		// Find returns null when the child path is absent, so GetComponent here would throw.
		aPlayer = gameObject.transform.Find("PlayerRotation/PlayerAni/Prisoner").GetComponent<Animation>();
		tBlobShadowPlane = gameObject.transform.Find("BlobShadowPlane");
		tPlayerSidesCollider = GameObject.Find("PlayerSidesCollider").transform;
		tFrontCollider = GameObject.Find("PlayerFrontCollider").transform;
		v3FrontColliderDefaultScale = tFrontCollider.localScale;
		v3SidesColliderDefaultScale = tPlayerSidesCollider.localScale;
		hCheckPointsMain = CheckPointsMain.instance;
		fCurrentWalkSpeed = fStartingWalkSpeed;
		fTempWalkSpeed = fStartingWalkSpeed;
		fCurrentDistanceOnPath = 0f;
		bDirectionQueueFlag = false;
		bMouseReleased = false;
		directionQueue = SwipeControls.SwipeDirection.Null;
		swipeLogic = gameObject.GetComponent<SwipeControls>();

		_SoundPlayer = SoundPlayerControler.instance;
		_SoundEnemyController = SoundEnemyController.instance;
		_SoundObstruct = SoundObstructController.instance;
		_EnemyController = EnemyController.instance;
		_cameraController = CameraController1.instance;
		_PathchesRandom = PatchesRandomizer.instance;
		_Tuto = TutorialManager.instance;

		// Loops for the life of the component; ActiveTuto runs once per second.
		StartCoroutine(waitUpdate());
	}

	private IEnumerator waitUpdate()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			ActiveTuto();
		}
	}

	public void StartGame()
	{
		// Parks the player 6 units behind the run start; waitStart moves it forward and resets
		// speed, power-ups and turn state before setting _Active.
		transform.position = new Vector3(-106, 12, -6);
		gameObject.GetComponentInChildren<Animator>().Play("Empty");
		StartCoroutine(waitStart());
	}

	private IEnumerator waitStart()
	{
		yield return new WaitForSeconds(1);
		transform.position = new Vector3(-100, 12, -6);
		RunPlayer();
		_TurnDirection = StrafeDirection.straight;
		fCurrentDistanceOnPath = 0f;
		fCurrentWalkSpeed = fStartingWalkSpeed;
		fTempWalkSpeed = fStartingWalkSpeed;
		_SpeedRotation = _SpeedRotationDefaul;
		setEvict(false);
		ActiveDefence(false);
		ActiveFly(false);
		ActiveUndie(false);
		_Active = true;
	}

	public void OverGame()
	{
		_Active = false;
	}

	/// <summary>
	/// A typeDie of 1 plays the collapse animation; any other value plays the fly-back animation
	/// and has the enemy pull the player, with the enemy Animator at 0.5 speed and the player's at
	/// 0.8.
	/// </summary>
	public void Die(int typeDie)
	{
		_Tuto.GameOver();

		if (typeDie == 1)
		{
			_Duck.SetActive(false);
			aPlayer.CrossFade("Die1", 0.1f);
			_SoundPlayer.PlayHurt(true);
		}
		else
		{
			aPlayer.Rewind();
			aPlayer.Play("PlayerFly");
			_EnemyController.PullPlayer();

			Animator aEnemy = _EnemyController.gameObject.GetComponentInChildren<Animator>();
			aEnemy.Play("EPullPlayer");
			aEnemy.speed = 0.5f;

			Animator playerAnimator = gameObject.GetComponentInChildren<Animator>();
			playerAnimator.Play("PullPlayer");
			playerAnimator.speed = 0.8f;
		}
	}

	public void RunPlayer()
	{
		aPlayer.CrossFade("Run", 0.1f);
		_SoundPlayer.PlayRun(true);
	}

	/// <summary>
	/// Revives the player with 5 seconds of undie. The string-based Stop/Start pair restarts the
	/// timer, so repeated calls don't end the effect early.
	/// </summary>
	public void SaveMe()
	{
		fCurrentDistanceOnPath = 100f;
		_GameController._GameState._IsDie = false;
		ActiveUndie(true);
		setEvict(false);
		RunPlayer();
		gameObject.GetComponentInChildren<Animator>().Play("Empty");
		StopCoroutine("waitDeactivateUndie");
		StartCoroutine("waitDeactivateUndie", 5f);
	}

	void Update()
	{
		if (!_Active || !_GameController._GameState._GameActive)
			return;

		if (bControlsEnabled) SwipeMovementControl();
	}

	/// <summary>
	/// Speed is set first because SetTransform advances along the path by fCurrentForwardSpeed, and
	/// the shadow comes after it because it uses the new hit and position. A jump flag handled
	/// below takes effect on the following step.
	/// </summary>
	void FixedUpdate()
	{
		if (!_Active || !_GameController._GameState._GameActive)
			return;

		setForwardSpeed();
		SetTransform();
		setShadow();

		if (!bInAir)
		{
			if (bExecuteLand)
			{
				bExecuteLand = false;
				JumpAnimationFirstTime = true;
			}
		}
		else
		{
			if (JumpAnimationFirstTime && _IsFly)
			{
				aPlayer.Rewind("PlayerFly");
				JumpAnimationFirstTime = false;
				bInDuck = false;
				_Duck.SetActive(false);
				aPlayer.CrossFade("PlayerFly", 0.1f);
			}
			else
			{
				if (JumpAnimationFirstTime && bInJump)
				{
					aPlayer.Rewind("Jump");
					JumpAnimationFirstTime = false;
					bInDuck = false;
					_Duck.SetActive(false);
					aPlayer.CrossFade("Jump", 0.1f);
				}
			}
		}

		if (bJumpFlag)
		{
			bJumpFlag = false;
			bExecuteLand = true;
			bInJump = true;
			bInAir = true;
			fCurrentUpwardVelocity = fJumpPush;
			fCurrentHeight = tPlayer.position.y;
		}

		if (_IsFly)
		{
			// fTempWalkSpeed is left unchanged here, so ActiveFly(false) can restore the speed the
			// player had before flying.
			fCurrentWalkSpeed = 250;
		}
		else
		{
			if (fCurrentWalkSpeed < fEndingWalkSpeed)
			{
				// At the default 100 per second with a 0.02 s step, speed gains 2 per step: 150
				// reaches 230 in 40 steps. The check comes before the add, so the last step can
				// pass fEndingWalkSpeed slightly.
				fCurrentWalkSpeed = fCurrentWalkSpeed + (fCurrentWalkAccleration * Time.fixedDeltaTime);
				fTempWalkSpeed = fCurrentWalkSpeed;
			}
		}
		// At 150 this gives 1/1.1 ≈ 0.91. At 230 it gives 1.53/1.1 ≈ 1.39, which is clamped to
		// 1.2.
		aPlayer["Run"].speed = Mathf.Clamp((fCurrentWalkSpeed / fStartingWalkSpeed) / 1.1f, 0.8f, 1.2f);
	}

    #region Methods
    /// <summary>
    /// Evicting restarts the enemy chase timer and resets power-ups; clearing it only updates the
    /// sound and the flag.
    /// </summary>
    public void setEvict(bool isEvict)
	{
		_SoundEnemyController.PlayEvict(isEvict);
		_IsEvict = isEvict;
		if (isEvict)
		{
			EnemyController.instance.setChaseTimeStart();
			PowerupsMainController.instance.ResetPower();
		}

	}

	public void SetTransform()
	{
		if (_IsStafe) return;

		// Tests 300 units along -x and +x from the last ground hit on the stream layer; a hit on
		// the -x side stops the stream sound and one on the +x side starts it if it isn't playing.
		bool check = Physics.Linecast(hitInfo.point, new Vector3(hitInfo.point.x - 300f, hitInfo.point.y, hitInfo.point.z), out hitObstruct, _MapStream);
		if (check) _SoundObstruct.PlayTream(false);

		check = Physics.Linecast(hitInfo.point, new Vector3(hitInfo.point.x + 300f, hitInfo.point.y, hitInfo.point.z), out hitObstruct, _MapStream);
		if (check)
		{
			if (!_SoundObstruct.CheckPlayTream())
				_SoundObstruct.PlayTream(true);
		}

		fCurrentAngle = hCheckPointsMain.getCurrentAngle();
		tPlayerRotation.localEulerAngles = Helper.SetTranformY(tPlayerRotation.localEulerAngles, -fCurrentAngle);

		// Advances along the path by this step's forward distance and returns the new distance
		// travelled.
		fCurrentDistanceOnPath = hCheckPointsMain.SetNextMidPointandRotation(fCurrentDistanceOnPath, fCurrentForwardSpeed);

		Vector3 pos = calculateHorizontalPosition(_DistanceForward);

		// Casts from 20 above to 100 below the target point; the target's y comes from
		// tPlayerRotation.
		bGroundhit = Physics.Linecast(pos + new Vector3(0, 20f, 0), pos + new Vector3(0, -100, 0), out hitInfo, _LayerMask);
		CurrentDirection = hCheckPointsMain.getCurrentDirection();

		if (bGroundhit && !_GameController._GameState._IsDie)
			fContactPointY = hitInfo.point.y + 4f;  //4f is center of char match
		else
		{
			// With no ground, the player starts falling from its current height at zero velocity;
			// the same happens once dead, because the ground is then ignored.
			fContactPointY = -10000f;
			if (!bInAir)
			{
				bInAir = true;
				fCurrentUpwardVelocity = 0;
				fCurrentHeight = tPlayer.position.y;
			}
		}

		if (!bInAir)
		{
			pos.y = fContactPointY;
		}
		else
		{
			if (bDiveFlag)
			{
				setCurrentDiveHeight();
				pos.y = fCurrentHeight;
			}
			else
			{
				setCurrentJumpHeight();
				pos.y = fCurrentHeight;
			}
		}

		// X and y are set directly. Z closes the fraction _SpeedPlayerToward of its gap, applied
		// by Translate in the player's local space.
		tPlayer.position = new Vector3(pos.x, pos.y, tPlayer.position.z);
		var pos2 = new Vector3(0, 0, pos.z - tPlayer.position.z);
		tPlayer.Translate(pos2 * _SpeedPlayerToward);
	}

	/// <summary>
	/// When nothing is hit, the returned hit has a null collider, which callers test.
	/// </summary>
	private RaycastHit hitLayerObstruct()
	{
		RaycastHit hitLayerObstruct;
		Physics.Linecast(hitInfo.point, new Vector3(hitInfo.point.x + 300f, hitInfo.point.y, hitInfo.point.z), out hitLayerObstruct, _LayerObstruct);
		return hitLayerObstruct;
	}

	private RaycastHit hitLayerNodeDie()
	{
		RaycastHit hitLayerNodeDie;
		Physics.Linecast(hitInfo.point, new Vector3(hitInfo.point.x + 300f, hitInfo.point.y, hitInfo.point.z), out hitLayerNodeDie, _LayerNodeDie);
		return hitLayerNodeDie;
	}

	/// <summary>
	/// Only runs while no tutorial prompt is showing, the game is active, and the player isn't
	/// ducking or jumping. An obstacle ahead raises the up or down prompt according to its action.
	/// A node-die hit raises the left, right or turn prompt according to the current patch's map
	/// type.
	/// </summary>
	private void ActiveTuto()
	{
		if (!_Tuto._isTuto && _GameController._GameState._GameActive && !bInDuck && !bInJump)
		{
			RaycastHit hitObstructInfo = hitLayerObstruct();
			if (hitObstructInfo.collider != null)
			{
				ObstacleScript aux = hitObstructInfo.collider.gameObject.GetComponent<ObstacleScript>();
				if (aux._Action == ObstacleScript.Action.Up)
				{
					_Tuto.TutoUp(true);
				}
				if (aux._Action == ObstacleScript.Action.Down)
				{
					_Tuto.TutoDown(true);
				}
			}

			hitObstructInfo = hitLayerNodeDie();
			if (hitObstructInfo.collider != null)
			{
				MapScripts aux = _PathchesRandom.goCurrentPatch.GetComponent<MapScripts>();
				if (aux._MapType == MapScripts.MapType.Ro_TL)
				{
					_Tuto.TutoLeft(true);
				}
				else if (aux._MapType == MapScripts.MapType.Ro_TR)
				{
					_Tuto.TutoRight(true);
				}
				else
				{
					_Tuto.TutoTurn(true);
				}
			}
		}
	}

	/// <summary>
	/// With fJumpPush 20 and gravity 50, velocity reaches 0 after 0.4 s. The height step is scaled
	/// by 1/0.24, so the rise is 20·0.4/2/0.24 ≈ 16.7 units.
	/// </summary>
	private void setCurrentJumpHeight()
	{
		fCurrentUpwardVelocity -= (Time.fixedDeltaTime * getAccleration());
		fCurrentUpwardVelocity = Mathf.Clamp(fCurrentUpwardVelocity, -fJumpPush, fJumpPush);
		fCurrentHeight = fCurrentHeight + (fCurrentUpwardVelocity * (Time.fixedDeltaTime * 1 / 0.24f));

		// On landing, diving and flying skip the run restart and the landing effect; otherwise the
		// effect spawns 10 units ahead on x and 3 below the contact point.
		if (fCurrentHeight < fContactPointY)
		{
			fCurrentHeight = fContactPointY;
			bInAir = false;
			bInJump = false;

			if (bDiveFlag || _IsFly)
				return;

			RunPlayer();
			Vector3 pos = new Vector3(transform.position.x + 10, fContactPointY - 3, transform.position.z);
			Instantiate(_EffectDuck, pos, Quaternion.Euler(90, 0, 0));
		}
	}
    #region SwipeMovementControl
    private void SwipeMovementControl()
	{
		// A queued jump waits until grounded, and a queued duck waits until the player isn't
		// ducking, jumping or flying; the queue flag clears only when the action actually runs.
		if (bDirectionQueueFlag)
		{
			if (!bInAir &&
				directionQueue == SwipeControls.SwipeDirection.Jump)
			{
				_SoundPlayer.PlayJump(true);
				bJumpFlag = true;
				bDirectionQueueFlag = false;
			}

			if (directionQueue == SwipeControls.SwipeDirection.Duck &&
				!bInDuck && !bInJump && !_IsFly)
			{
				duckPlayer();
				bDirectionQueueFlag = false;
			}
		}

		// Tilt drives the sideways offset: the x of the acceleration vector, normalized if longer
		// than 1, times _SpeedFoward. For example, 20 × 0.5 gives 10.
		Vector3 dirAccel = Input.acceleration;

		if (dirAccel.sqrMagnitude > 1)
			dirAccel.Normalize();

		_DistanceForward = _SpeedFoward * (dirAccel.x);

		_DistanceForward = Mathf.Clamp(_DistanceForward, -_DistanceForwardMax - 1, _DistanceForwardMax + 1);

		//Set sweep direction
		SwipeControls.SwipeDirection swipe = swipeLogic.getSwipeDirection();

		// Swipes are ignored while dead or while the camera is in pursuit.
		if (swipe != SwipeControls.SwipeDirection.Null &&
			!_GameController._GameState._IsDie && !_cameraController._isTargetPursuit)
		{
			bMouseReleased = false;
			if (swipe == SwipeControls.SwipeDirection.Jump)
			{
				if (_Tuto._isUpActive) _Tuto.TutoUp(false);
				if (!bInAir)
				{
					_SoundPlayer.PlayJump(true);
					bJumpFlag = true;
				}

				if (bInAir)
				{
					bDirectionQueueFlag = true;
					directionQueue = SwipeControls.SwipeDirection.Jump;
				}
			}

			if (swipe == SwipeControls.SwipeDirection.Right && swipeControlsEnabled)
			{
				// At a turn point the swipe only records a direction. Elsewhere it stumbles the
				// player, unless flying, and a second stumble while evicted counts as a collision
				// of type 2.
				if (_CheckTurn)
				{
					_TurnDirection = StrafeDirection.right;
				}
				else
				{
					if(!_IsFly)
					{
						if (_IsEvict)
						{
							_GameController.collidedWithObstacle(2);
						}
						else
						{
							TripPlayer();
						}
					}
				}
			}

			if (swipe == SwipeControls.SwipeDirection.Left && swipeControlsEnabled)
			{
				if (_CheckTurn)
				{
					_TurnDirection = StrafeDirection.left;
				}
				else
				{
					if (!_IsFly)
					{
						if (_IsEvict)
						{
							_GameController.collidedWithObstacle(2);
						}
						else
						{
							TripPlayer();
						}
					}
				}
			}

			// A down swipe is queued while ducking or jumping. On the ground it ducks, and while
			// falling without a jump it starts a dive.
			if (swipe == SwipeControls.SwipeDirection.Duck && bInDuck && !_IsFly)
			{
				bDirectionQueueFlag = true;
				directionQueue = SwipeControls.SwipeDirection.Duck;
			}

			if (swipe == SwipeControls.SwipeDirection.Duck && bInJump && !_IsFly)
			{
				bDirectionQueueFlag = true;
				directionQueue = SwipeControls.SwipeDirection.Duck;
			}

			if (swipe == SwipeControls.SwipeDirection.Duck &&
				!bInAir && !bInJump && !bInDuck && !_IsFly)
			{
				duckPlayer();
			}

			if (swipe == SwipeControls.SwipeDirection.Duck &&
				bInAir && !bInJump && !bInDuck && !_IsFly)
			{
				bDiveFlag = true;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			bMouseReleased = true;
		}

		// When the duck animation ends, this restores the tilt, the shadow offset and the full
		// collider sizes; running resumes unless diving or flying.
		if (!isPlayingDuck() && bInDuck)
		{
			tPlayerRotation.localEulerAngles = new Vector3(tPlayerRotation.localEulerAngles.x, tPlayerRotation.localEulerAngles.y, 0f);
			tBlobShadowPlane.localPosition = new Vector3(0, tBlobShadowPlane.localPosition.y, tBlobShadowPlane.localPosition.z);
			bInDuck = false;
			_Duck.SetActive(false);
			tFrontCollider.localScale = v3FrontColliderDefaultScale;
			tPlayerSidesCollider.localScale = v3SidesColliderDefaultScale;

			if (bDiveFlag || _IsFly)
				return;
			aPlayer.CrossFadeQueued("Run", 0.5f, QueueMode.CompleteOthers);
		}

		if (!isPlayingTrip() && bInTrip)
		{
			bInTrip = false;
			aPlayer.CrossFadeQueued("Run", 0.1f, QueueMode.CompleteOthers);
		}
	}
	#endregion
	
	/// <summary>
	/// Range(0, 2) gives 0 or 1, so each duck picks Duck or the half-speed Duck2 equally. Halving
	/// both colliders lets the player pass under obstacles.
	/// </summary>
	private void duckPlayer()
	{
		if (_Tuto._isDownActive)
		{
			_Tuto.TutoDown(false);
		}

		_SoundPlayer.PlayDuck(true);

		bInDuck = true;
		int indexRandom = UnityEngine.Random.Range(0, 2);
		string nameAni = indexRandom == 0 ? "Duck" : "Duck2";
		aPlayer[nameAni].speed = nameAni == "Duck2" ? .5f : 1f;
		aPlayer.CrossFade(nameAni, 0.1f);
		_Duck.SetActive(true);
		tFrontCollider.localScale = v3FrontColliderDefaultScale / 2f;
		tPlayerSidesCollider.localScale = v3SidesColliderDefaultScale / 2f;
	}

	/// <summary>
	/// Stumbling evicts the player, which starts the chase; a further stumble while evicted is
	/// handled in SwipeMovementControl.
	/// </summary>
	public void TripPlayer()
	{
		_SoundPlayer.PlayHurt(true);
		aPlayer.Rewind("Trip");
		bInTrip = true;
		aPlayer.CrossFade("Trip", 0.1f);
		aPlayer["Trip"].speed = 1f;
		setEvict(true);
	}

	private bool isPlayingDuck()
	{
		if (aPlayer.IsPlaying("Duck") || aPlayer.IsPlaying("Duck2"))
		{
			return true;
		}
		return false;
	}

	private bool isPlayingTrip()
	{
		if (aPlayer.IsPlaying("Trip"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any direction other than left, straight included, plays SlideRight.
	/// </summary>
	public void SlidePlayer(PlayerControler.StrafeDirection _dir)
	{
		string nameanim = _dir == StrafeDirection.left ? "SlideLeft" : "SlideRight";
		aPlayer[nameanim].speed = 1f;
		aPlayer.CrossFade(nameanim, 0.1f);
	}

	public bool isPlayingSlide()
	{
		if (aPlayer.IsPlaying("SlideLeft") || aPlayer.IsPlaying("SlideRight"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Freezes SetTransform for 0.05 s with the run animation stopped; WaitFinishStrafe resumes
	/// running unless flying.
	/// </summary>
	public void strafePlayer(PlayerControler.StrafeDirection strafeDirection)
	{
		_IsStafe = true;
		aPlayer.Stop("Run");
		StartCoroutine(WaitFinishStrafe(0.05f));
	}

	IEnumerator WaitFinishStrafe(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		_IsStafe = false;
		if (!_IsFly)
		{
			RunPlayer();
		}
	}

	/// <summary>
	/// At 2000 per second, velocity drops by 40 in one 0.02 s step and is clamped at -20. Without
	/// the 1/0.24 scale, the player descends at up to 20 units per second. Touching ground ends the
	/// dive in a duck.
	/// </summary>
	private void setCurrentDiveHeight()
	{
		fCurrentUpwardVelocity -= (Time.fixedDeltaTime * (2000));
		fCurrentUpwardVelocity = Mathf.Clamp(fCurrentUpwardVelocity, -fJumpPush, fJumpPush);
		fCurrentHeight = fCurrentHeight + (fCurrentUpwardVelocity * Time.fixedDeltaTime);

		if (fCurrentHeight <= fContactPointY)
		{
			fCurrentHeight = fContactPointY;
			bInAir = false;
			bInJump = false;
			duckPlayer();
			bDiveFlag = false;
		}
	}

	/// <summary>
	/// The perpendicular is the path direction rotated 90° in the x-z plane. The player sits at the
	/// path midpoint plus that unit vector times the negated, clamped tilt offset.
	/// </summary>
	private Vector3 calculateHorizontalPosition(float iStrafeDirection)
	{
		if (swipeControlsEnabled)
		{
			Vector2 perpendicularDirection = rotateAlongZAxis(new Vector2(CurrentDirection.x, CurrentDirection.z), 90f);
			perpendicularDirection.Normalize();
			fHorizontalDistance = -_DistanceForward;
			fHorizontalDistance = Mathf.Clamp(fHorizontalDistance, -_DistanceForwardMax, _DistanceForwardMax);
			Vector2 vPosition = (hCheckPointsMain.getCurrentMidPoint() + (perpendicularDirection * fHorizontalDistance));
			return new Vector3(vPosition.x, tPlayerRotation.position.y, vPosition.y);
		}
		else
		{
			fHorizontalDistance = Mathf.Lerp(fHorizontalDistance, -iStrafeDirection * 40f, 0.05f * fCurrentForwardSpeed);
			Vector2 perpendicularDirection = rotateAlongZAxis(new Vector2(CurrentDirection.x, CurrentDirection.z), 90f);
			perpendicularDirection.Normalize();

			fHorizontalDistance = Mathf.Lerp(fHorizontalDistance, -iStrafeDirection * 40f, 0.05f * fCurrentForwardSpeed);

			Vector2 vPosition = (hCheckPointsMain.getCurrentMidPoint() + (perpendicularDirection * fHorizontalDistance));

			return new Vector3(vPosition.x, tPlayerRotation.position.y, vPosition.y);
		}
	}

	/// <summary>
	/// The target is the distance per step, walk speed times the step time; it is approached at
	/// rate dt×2 on the ground and dt×1 in the air. During a jump the target grows by 1+50/speed,
	/// for example 1.33 at 150, giving 4 instead of 3 per 0.02 s step.
	/// </summary>
	private void setForwardSpeed()
	{
		if (bInAir)
		{
			fForwardAccleration = (1);
		}
		else
		{
			fForwardAccleration = (2);
		}

		fJumpForwardFactor = 1f + ((1f / fCurrentWalkSpeed) * 50f);

		if (bInJump)
		{
			fCurrentForwardSpeed = Mathf.Lerp(fCurrentForwardSpeed, fCurrentWalkSpeed * Time.fixedDeltaTime * fJumpForwardFactor, Time.fixedDeltaTime * fForwardAccleration);
		}
		else
		{
			fCurrentForwardSpeed = Mathf.Lerp(fCurrentForwardSpeed, fCurrentWalkSpeed * Time.fixedDeltaTime, Time.fixedDeltaTime * fForwardAccleration);
		}
	}

	/// <summary>
	/// The shadow lies on the ground normal 0.7 above the contact point. The colliders follow the
	/// player, lowered by 2 while ducking, and the front collider sits 7 units ahead on x.
	/// </summary>
	private void setShadow()
	{
		tBlobShadowPlane.up = hitInfo.normal;
		tBlobShadowPlane.position = new Vector3(tBlobShadowPlane.position.x, fContactPointY + 0.7f, tBlobShadowPlane.position.z);
		tBlobShadowPlane.localEulerAngles = new Vector3(tBlobShadowPlane.localEulerAngles.x, tPlayerRotation.localEulerAngles.y, tBlobShadowPlane.localEulerAngles.z);

		if (isPlayingDuck())
		{
			tPlayerSidesCollider.position = tPlayer.position + new Vector3(0, -2, 0);
			tFrontCollider.position = tPlayer.position + new Vector3(7, -2, 0);
		}
		else
		{
			tPlayerSidesCollider.position = tPlayer.position + new Vector3(0, 0, 0);
			tFrontCollider.position = tPlayer.position + new Vector3(7, 0, 0);
		}

		tPlayerSidesCollider.localEulerAngles = tBlobShadowPlane.localEulerAngles;
		tFrontCollider.localEulerAngles = tBlobShadowPlane.localEulerAngles;
	}

	/// <summary>
	/// Dividing by 57.3 approximates degrees to radians; for example, rotating (1,0) by 90 gives
	/// about (0,1).
	/// </summary>
	private Vector2 rotateAlongZAxis(Vector2 inputVector, float angletoRotate)
	{
		Vector2 rotatedVector = Vector2.zero;
		var tempangle = angletoRotate / 57.3f;
		rotatedVector.x = Mathf.Cos(tempangle) * inputVector.x - Mathf.Sin(tempangle) * inputVector.y;
		rotatedVector.y = Mathf.Sin(tempangle) * inputVector.x + Mathf.Cos(tempangle) * inputVector.y;

		return rotatedVector;
	}

	public void processStumble()
	{
		_GameController.collidedWithObstacle(1);
	}

	public void ActiveDefence(bool isShow)
	{
		if (isShow)
		{
			_IsDefence = true;
		}
		else
		{
			_IsDefence = false;
		}
		_Defence.SetActive(isShow);
	}

	/// <summary>
	/// Turning flight on clears any dive and switches the animations to flight at half speed.
	/// Turning it off resumes running, restores the pre-flight walk speed and grants 5 seconds of
	/// undie.
	/// </summary>
	public void ActiveFly(bool isShow)
	{
		Animator playerAnimator = gameObject.GetComponentInChildren<Animator>();
		if (isShow)
		{
			_Fly.SetActive(true);
			_IsFly = true;
			bDiveFlag = false; 
			aPlayer.Stop("Run");
			aPlayer.Rewind();
			aPlayer.CrossFade("PlayerFly");
			aPlayer["PlayerFly"].speed = .5f;

			Animation anim = _Fly.GetComponentInChildren<Animation>();
			anim.Rewind();
			anim.Play("flyAngle");
			anim["flyAngle"].speed = 1;
			
			playerAnimator.Rebind();
			playerAnimator.Play("FlyPlayer");
			playerAnimator.speed = 0.5f;
		}
		else
		{
			RunPlayer();
			_IsFly = false;

			playerAnimator.Play("Empty");
			fCurrentWalkSpeed = fTempWalkSpeed;
			StopCoroutine("waitDeactivateUndie");
			ActiveUndie(true);
			StartCoroutine("waitDeactivateUndie", 5f);
		}
		_Fly.SetActive(isShow);
	}

	public void ActiveUndie(bool isShow)
	{
		if (isShow)
		{
			_IsUndie = true;
		}
		else
		{
			_IsUndie = false;
		}
		_UnDie.SetActive(isShow);
	}

	private IEnumerator waitDeactivateUndie(float second)
	{
		yield return new WaitForSeconds(second);
		ActiveUndie(false);
	}

	/// <summary>
	/// Also true for a jump or dive that is requested but not yet applied by FixedUpdate.
	/// </summary>
	public bool isInAir()
	{
		if (bInAir || bJumpFlag || bInJump || bDiveFlag)
		{
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// The angle read in the latest SetTransform, before it was negated for the model.
	/// </summary>
	public float getCurrentPlayerRotation()
	{
		return fCurrentAngle;
	}

    #endregion

    public enum StrafeDirection { left, right, straight }
}
