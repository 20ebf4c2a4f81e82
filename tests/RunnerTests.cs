/*
 * Tests the runner on a freshly built scene, advancing time through Host and steering it with
 * swipe and tilt input, then checking its position, playing clips, power-up flags and death state.
 * Each test gets a new class instance, so the constructor clears saved prefs and rebuilds the
 * scene before every test. The helpers read state from the static instances the scene sets up.
 * Because the tests share those statics and the saved prefs, the assembly attribute turns off
 * parallel test runs.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The runner on the example's scene, started from GameController's Start, driven frame by frame.
public class RunnerTests {

	private readonly PlayerControler runner;

	/// <summary>
	/// Prefs are cleared before the build so no saved value from an earlier test carries into the
	/// new scene.
	/// </summary>
	public RunnerTests(){
		PlayerPrefs.DeleteAll();
		Scene.Build();
		runner = PlayerControler.instance;
	}

	private Vector3 Position { get { return runner.transform.position; } }

	/// <summary>
	/// The clip state comes from the Animation on the Prisoner model nested under the runner, not
	/// from the runner object itself.
	/// </summary>
	private bool Playing(string clip){
		return runner.transform.Find("PlayerRotation/PlayerAni/Prisoner").GetComponent<Animation>().IsPlaying(clip);
	}

	/// <summary>
	/// A hint counts as shown only while an object with exactly that name can be found.
	/// </summary>
	private bool Shown(string hint){
		return GameObject.Find(hint) != null;
	}

	private bool Dead { get { return GameController.instance._GameState._IsDie; } }

	/// <summary>
	/// The condition is checked before each frame, so a condition that already holds costs no
	/// frame. The frame budget is seconds divided by the fixed step; with a 0.02 s step, the
	/// default 10 seconds allows 500 frames before the timeout assertion fails.
	/// </summary>
	private static void RunUntil(Func<bool> condition, float seconds = 10){
		for(int frames = 0; !condition(); frames++){
			Assert.True(frames < seconds / Time.fixedDeltaTime, "timed out");
			Host.Frame();
		}
	}

	[Fact]
	public void StartGame_OneSecondLaterStandsAtTheStartRunningWithPowerUpsOff(){
		Host.Run(0.5f);
		// Both power-ups are switched on half a second in, and the check at one second expects
		// them off again.
		runner.ActiveDefence(true);
		runner.ActiveUndie(true);
		Assert.Equal(-106, Position.x);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(-100, 12, -6), Position);
		Assert.True(Playing("Run"));
		Assert.False(runner._IsDefence || runner._IsUndie || runner._IsFly || runner._IsEvict);
		Host.Run(0.5f);
		Assert.True(Position.x > -90);
	}

	[Fact]
	public void RunPath_SpeedRisesToAbout230AndStopsThere_StandingOnTheGround(){
		Host.Run(4);
		// After 4 s the speed has levelled off, and one more second covers 225 to 235 units, in
		// line with a speed of about 230 per second.
		Assert.InRange(runner.fCurrentWalkSpeed, 230, 232);
		float speed = runner.fCurrentWalkSpeed;
		Vector3 before = Position;
		Host.Run(1);
		Assert.Equal(speed, runner.fCurrentWalkSpeed);
		Assert.InRange(Position.x - before.x, 225, 235);
		Assert.Equal(12, Position.y, 3);
		Assert.Equal(-6, Position.z, 3);
		// The shadow plane sits 0.7 above the runner's ground height of 12, and the front collider
		// sits 7 ahead on x.
		Assert.Equal(12.7f, GameObject.Find("BlobShadowPlane").transform.position.y, 3);
		Assert.Equal(Position.x + 7, GameObject.Find("PlayerFrontCollider").transform.position.x, 3);
		Assert.Equal(Position, GameObject.Find("PlayerSidesCollider").transform.position);
	}

	[Fact]
	public void RunPath_CarriesOnAcrossCheckpointsAndStaysAtThePathsEnd(){
		// Once past 1990, another 0.2 s should bring the runner to 2020–2060, so it keeps moving
		// there; later it must halt at exactly 5000.
		RunUntil(() => Position.x > 1990, 15);
		Host.Run(0.2f);
		Assert.InRange(Position.x, 2020, 2060);
		RunUntil(() => Position.x >= 5000, 30);
		Host.Run(0.5f);
		Assert.Equal(5000, Position.x, 3);
	}

	[Fact]
	public void Tilt_MovesSidewaysFromTheMiddle_15AtTheMost(){
		Host.Run(1);
		// Full right tilt for 3 s takes z from -6 to -21, a sideways move of exactly 15, the
		// limit.
		Input.acceleration = new Vector3(1, 0, 0);
		Host.Run(3);
		Assert.Equal(-21, Position.z, 1);
	}

	[Fact]
	public void Jump_RisesAbout16Point7AndLandsRunningWithDust_SwipeInTheAirJumpsAgainOnLanding(){
		Host.Run(2);
		Program.Swipe("up");
		float top = 0;
		// The highest y is recorded on every frame until landing, and the peak must sit 15.7 to
		// 17.7 above the ground at 12.
		RunUntil(() => { top = Math.Max(top, Position.y); return !runner.isInAir(); });
		Assert.InRange(top - 12, 15.7f, 17.7f);
		Assert.Equal(12, Position.y, 3);
		Assert.True(Playing("Run"));
		Assert.NotNull(GameObject.Find("EffectDuck(Clone)"));

		// The second up swipe comes while the runner is still airborne; one frame after the
		// landing clears bInJump, the queued jump has started.
		Program.Swipe("up");
		Host.Run(0.2f);
		Program.Swipe("up");
		RunUntil(() => !runner.bInJump);
		Host.Frame();
		Assert.True(runner.bInJump);
	}

	[Fact]
	public void Duck_HalvesBothCollidersUntilTheClipEnds(){
		Transform front = GameObject.Find("PlayerFrontCollider").transform;
		Transform sides = GameObject.Find("PlayerSidesCollider").transform;
		Vector3 frontScale = front.localScale, sidesScale = sides.localScale;
		Host.Run(2);
		Program.Swipe("down");
		Assert.True(Playing("Duck") || Playing("Duck2"));
		Assert.Equal(frontScale / 2, front.localScale);
		Assert.Equal(sidesScale / 2, sides.localScale);
		Host.Run(2.1f);
		Assert.Equal(frontScale, front.localScale);
		Assert.Equal(sidesScale, sides.localScale);
	}

	[Fact]
	public void Dive_SwipeDownFallingOverTheGapLandsInADuck(){
		// The method group serves as the condition, so time runs until the runner first leaves the
		// ground.
		RunUntil(runner.isInAir);
		Program.Swipe("down");
		// This is an exact comparison, so the landing must set y to exactly 12.
		RunUntil(() => Position.y == 12);
		Assert.True(Playing("Duck") || Playing("Duck2"));
		Assert.True(GameObject.Find("DuckEffect") != null);
	}

	[Fact]
	public void SideSwipe_TripsAndEvicts_ASecondWhileEvictedIsCaughtByTheChaser(){
		Host.Run(2);
		runner.ActiveDefence(true);
		runner._Magnet.SetActive(true);
		Program.Swipe("left");
		Assert.True(runner._IsEvict);
		Assert.True(Playing("Trip"));
		Assert.False(runner._IsDefence || runner._Magnet.activeSelf);
		Assert.False(Dead);
		// The second side swipe comes while the runner is still evicted, which kills it and leaves
		// the chaser pulling within 10 units behind.
		Program.Swipe("right");
		Assert.True(Dead);
		Assert.True(Playing("PlayerFly"));
		Assert.Equal("EPullPlayer", EnemyController.instance.gameObject.GetComponentInChildren<Animator>().state);
		Assert.InRange(Position.x - EnemyController.instance.transform.position.x, 0, 10);
	}

	[Fact]
	public void SideSwipe_EvictionEndsWhenTheChaseTimeRunsOut(){
		Host.Run(2);
		Program.Swipe("right");
		// The swipe comes at 2 s; the runner is still evicted 2.9 s later and free at 3 s.
		Host.Run(2.9f);
		Assert.True(runner._IsEvict);
		Host.Run(0.1f);
		Assert.False(runner._IsEvict);
	}

	[Fact]
	public void SideSwipe_AtATurnSetsTheDirection_WhileFlyingDoesNothing(){
		Host.Run(2);
		runner._CheckTurn = true;
		Program.Swipe("left");
		Assert.Equal(PlayerControler.StrafeDirection.left, runner._TurnDirection);
		Assert.False(runner._IsEvict);
		runner._CheckTurn = false;
		runner.ActiveFly(true);
		Program.Swipe("right");
		Assert.False(runner._IsEvict || Dead);
	}

	[Fact]
	public void Stumble_KillsWithType1_ExceptWhileInvincibleShieldedOrFlying(){
		Host.Run(2);
		runner.ActiveUndie(true);
		runner.processStumble();
		runner.ActiveUndie(false);
		runner.ActiveDefence(true);
		runner.processStumble();
		runner.ActiveDefence(false);
		runner.ActiveFly(true);
		runner.processStumble();
		Assert.False(Dead);
		runner.ActiveFly(false);
		runner.ActiveUndie(false);
		TutorialManager.instance.TutoUp(true);
		runner.processStumble();
		Assert.True(Dead);
		Assert.True(Playing("Die1"));
		Assert.True(SoundPlayerControler.instance._Hurt.isPlaying);
		Assert.False(Shown("Up"));
	}

	[Fact]
	public void OverGame_StopsTheRunner(){
		Host.Run(2);
		runner.OverGame();
		Vector3 stopped = Position;
		Host.Run(0.5f);
		Assert.Equal(stopped, Position);
	}

	[Fact]
	public void SaveMe_RunsAgainOnTheGround100AlongTheStretch_InvincibleFor5Seconds(){
		// The stumble comes 6.2 s in. After SaveMe the runner is back near x 0–10, still
		// invincible after about 4.9 s and no longer so after about 5.1 s.
		Host.Run(6.2f);
		runner.processStumble();
		Host.Run(0.1f);
		runner.SaveMe();
		Host.Frame();
		Assert.False(Dead);
		Assert.InRange(Position.x, 0, 10);
		Host.Run(0.2f);
		Assert.Equal(12, Position.y, 3);
		Assert.True(Playing("Run") && runner._IsUndie);
		Host.Run(4.7f);
		Assert.True(runner._IsUndie);
		Host.Run(0.2f);
		Assert.False(runner._IsUndie);
	}

	[Fact]
	public void PowerUps_ShowTheirEffects_FlightHolds250ThenGivesBackTheSpeedAndInvincibility(){
		runner.ActiveDefence(true);
		runner.ActiveUndie(true);
		Assert.True(runner._IsDefence && runner._IsUndie && Shown("Defence") && Shown("UnDie"));
		Host.Run(1.3f);
		float speed = runner.fCurrentWalkSpeed;
		runner.ActiveFly(true);
		Host.Run(1);
		// Flight pins the speed at 250; ending it restores the earlier speed. Invincibility then
		// lasts about 5 s from the end of the flight, not from when it was switched on.
		Assert.Equal(250, runner.fCurrentWalkSpeed);
		Assert.True(Shown("Fly"));
		runner.ActiveFly(false);
		Assert.Equal(speed, runner.fCurrentWalkSpeed);
		Host.Run(4.9f);
		Assert.True(runner._IsUndie);
		Host.Run(0.2f);
		Assert.False(runner._IsUndie);
	}

	[Fact]
	public void Hints_ObstacleAheadShowsUpAndAJumpHidesIt_TurnNodeShowsThePatchsHint(){
		Host.Run(2);
		Assert.True(Shown("Up"));
		Program.Swipe("up");
		Assert.False(Shown("Up"));
		// After the jump clears Up, the Left hint must appear somewhere between x 1000 and 1300,
		// with no Right or Turn hint.
		RunUntil(() => Shown("Left"));
		Assert.InRange(Position.x, 1000, 1300);
		Assert.False(Shown("Right") || Shown("Turn"));
	}

	[Fact]
	public void Hints_NoneInTutorialMode(){
		TutorialManager.instance._isTuto = true;
		Host.Run(7);
		Assert.False(Shown("Up") || Shown("Left"));
	}

	[Fact]
	public void StreamSound_StartsWithTheStreamAheadAndStopsOnceItIsBehind(){
		AudioSource stream = SoundObstructController.instance._Tream;
		// The stream sound must start between x 590 and 890 and stop only once the runner is past
		// 910.
		RunUntil(() => stream.isPlaying);
		Assert.InRange(Position.x, 590, 890);
		RunUntil(() => !stream.isPlaying);
		Assert.True(Position.x > 910);
	}

	[Fact]
	public void TurnMoves_SlidePlays_StrafeHoldsFor005Seconds_QueriesReport(){
		Host.Run(2);
		runner.SlidePlayer(PlayerControler.StrafeDirection.left);
		Assert.True(runner.isPlayingSlide() && Playing("SlideLeft"));
		runner.strafePlayer(PlayerControler.StrafeDirection.left);
		Vector3 held = Position;
		// Two steps of 0.04 s bracket the strafe hold: the position is unchanged after 0.04 s and
		// moving after 0.08 s.
		Host.Run(0.04f);
		Assert.Equal(held, Position);
		Host.Run(0.04f);
		Assert.True(Position.x > held.x && Playing("Run"));
		Assert.Equal(0, runner.getCurrentPlayerRotation());
		Assert.False(runner.isInAir());
		Program.Swipe("up");
		Assert.True(runner.isInAir());
	}
}
