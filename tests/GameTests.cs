/*
 * Plays whole games through Host and checks the scene, the HP label, the kill count and the
 * console output against times counted in 0.02 s frames. Launch resets the scripts' static fields
 * and seeds Random before building the host, because statics outlive the previous test. Tests run
 * one at a time since they share that state, the engine's scene and the redirected console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the game on the scene that the host builds and plays it with the host's
// commands. The first point's enemies are out 6 s after the start and all stand on their spots by 16 s.
public class GameTests {
	Host game;
	StringWriter log;

	void Launch (string weapon, bool online = false) {
		// A fresh launch: the scripts' static state as the program starts.
		AnimControll.PlayerHP = 100;
		SDKReklam.Inet = false;
		// A fixed seed makes every run take the same random draws.
		UnityEngine.Random.InitState (2);
		// Captures the console, where the engine prints script exceptions, so a test can assert
		// that none occurred.
		Console.SetOut (log = new StringWriter ());
		game = new Host (weapon, online);
	}

	void Do (params string[] commands) {
		foreach (string c in commands) {
			game.Do (c);
		}
	}

	/// <summary>
	/// Counts only live, active objects, so the prefabs are never included.
	/// </summary>
	static int Count<T> () where T : UnityEngine.Object {
		return UnityEngine.Object.FindObjectsOfType<T> ().Length;
	}

	[Fact]
	public void LevelGoesFromPointToPointToTheWinAndTheMenu () {
		// Expected Path for each spawn tag.
		var paths = new Dictionary<string, int> { { "x+", 1 }, { "x-", 0 }, { "z+", 2 }, { "z-", 3 } };
		var spawns = new HashSet<string> ();
		Launch ("shotgun");
		// Bounded so a stalled level ends the loop; each round lasts about 0.62 s.
		for (int i = 0; i < 1000 && !game.scene.youWin.activeSelf; i++) {
			foreach (AnimControll e in Host.Enemies ()) {
				Assert.Equal (paths [e.pointname.gameObject.tag], e.Path);
				spawns.Add (e.pointname.gameObject.name);
			}
			Do ("aim 1 head", "fire", "wait 0.6");
		}
		Assert.True (game.scene.youWin.activeSelf);
		// Each point has three spawns, so more than three means enemies came at more than one
		// point.
		Assert.True (spawns.Count > 3);
		Assert.Equal (100, AnimControll.PlayerHP);
		Assert.DoesNotContain ("Exception", log.ToString ());
		Assert.Equal ("level loaded: Menu", game.Do ("wait 5"));
	}

	[Fact]
	public void EscapeRestoresHPAndLoadsTheMenu () {
		Launch ("revolver");
		AnimControll.PlayerHP = 40;
		Assert.Equal ("level loaded: Menu", game.Do ("escape"));
		Assert.Equal (100, AnimControll.PlayerHP);
	}

	[Fact]
	public void RedShowsForOneSecondAfterAHit () {
		Launch ("revolver");
		// Steps one frame at a time until the label first changes, so the hit frame is known
		// exactly.
		for (int i = 0; i < 2000 && game.scene.hp.text == "100"; i++) {
			Do ("wait 0.02");
		}
		Do ("wait 0.02");
		Assert.True (game.scene.red.activeSelf);
		// Red is still shown 50 frames after the hit frame and hidden at 51.
		Do ("wait 0.98");
		Assert.True (game.scene.red.activeSelf);
		Do ("wait 0.02");
		Assert.False (game.scene.red.activeSelf);
	}

	[Fact]
	public void EnemiesWalkThreeUnitsAlongTheirPathFaceThePlayerAndFire () {
		Launch ("revolver");
		Do ("wait 6");
		List<AnimControll> enemies = Host.Enemies ();
		Assert.Equal (3, enemies.Count);
		var drops = new List<int> ();
		// 500 single frames, 10 s, recording each drop of the label.
		for (int i = 0; i < 500; i++) {
			int hp = int.Parse (game.scene.hp.text);
			Do ("wait 0.02");
			if (int.Parse (game.scene.hp.text) != hp) {
				drops.Add (hp - int.Parse (game.scene.hp.text));
			}
		}
		Vector3[] along = { new Vector3 (-3, 0, 0), new Vector3 (3, 0, 0), new Vector3 (0, 0, 3), new Vector3 (0, 0, -3) };
		Vector3 player = game.scene.player.transform.position;
		foreach (AnimControll e in enemies) {
			Assert.True (e.transform.position == e.pointname.position + along [e.Path]);
			Vector3 look = player - e.transform.position;
			// Only horizontal facing is checked; a dot above 0.99 means within about 8 degrees.
			look.y = 0;
			Assert.True (Vector3.Dot (e.transform.forward, look.normalized) > 0.99f);
		}
		Assert.NotEmpty (drops);
		Assert.All (drops, d => Assert.InRange (d, 3, 5));
	}

	[Fact]
	public void AKillCountsOnceHoweverOftenHitAndTheBodyGoesSevenSecondsLater () {
		Launch ("shotgun");
		Do ("wait 6");
		AnimControll first = Host.Enemies () [0];
		// aim runs once, so the target stays on the first enemy's head after it dies and all three
		// shots hit that body; the kill count stays 1.
		Do ("aim 1 head", "fire", "wait 0.6", "fire", "wait 0.6", "fire", "wait 0.6");
		Assert.Equal (-200, first.enemyHP);
		Assert.Equal (1, PlayerNav.Enemyskiiled);
		// Brackets the removal: the body is present about 6.8 s after the first shot and gone by
		// about 7.6 s.
		Do ("wait 5");
		Assert.Contains (first, UnityEngine.Object.FindObjectsOfType<AnimControll> ());
		Do ("wait 0.8");
		Assert.DoesNotContain (first, UnityEngine.Object.FindObjectsOfType<AnimControll> ());
	}

	[Fact]
	public void AtZeroHPTheLabelStopsAtZeroRedStaysAndEnemiesStandIdle () {
		Launch ("revolver");
		// With HP at 2, the next hit takes it below zero.
		AnimControll.PlayerHP = 2;
		for (int i = 0; i < 2000 && !DeathAnim.death; i++) {
			Do ("wait 0.02");
		}
		Assert.True (game.scene.player.GetComponent<Animation> ().IsPlaying ("Death"));
		// HP goes negative, yet the label reads 0.
		Assert.True (AnimControll.PlayerHP < 0);
		Assert.Equal ("0", game.scene.hp.text);
		List<AnimControll> enemies = Host.Enemies ();
		Vector3[] at = enemies.Select (e => e.transform.position).ToArray ();
		Do ("wait 3");
		Assert.True (game.scene.red.activeSelf);
		for (int i = 0; i < enemies.Count; i++) {
			Assert.True (enemies [i].transform.position == at [i]);
			Assert.True (enemies [i].GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Idle"));
			Assert.False (enemies [i].GetComponent<AudioSource> ().enabled);
		}
		Assert.Equal ("0", game.scene.hp.text);
	}

	[Fact]
	public void RevolverBulletsHitByBodyPartAndSixShotsNeedAReload () {
		Launch ("revolver");
		Do ("wait 16");
		List<AnimControll> e = Host.Enemies ();
		// The trigger frame and the 9 after it show no bullet; the bullet exists after the
		// eleventh frame.
		Do ("aim 1 hand", "fire", "wait 0.18");
		Assert.Equal (0, Count<GunRotation> ());
		Do ("wait 0.02");
		Assert.Equal (1, Count<GunRotation> ());
		Do ("wait 0.4");
		Assert.Equal (0, Count<GunRotation> ());
		Do ("aim 1 leg", "fire", "wait 0.6", "aim 2 spine", "fire", "wait 0.6", "aim 3 head", "fire", "wait 1");
		// Clamped at 0 because the head shot can leave enemyHP below zero.
		Assert.Equal (new[] { 50, 50, 0 }, e.Select (x => Math.Max (x.enemyHP, 0)));
		// The fifth bullet hits nothing and goes after 2 s.
		Do ("aim Point6", "fire", "wait 2.1");
		Assert.Equal (1, Count<GunRotation> ());
		Do ("wait 0.2");
		Assert.Equal (0, Count<GunRotation> ());
		Animator anim = game.scene.player.transform.Find ("Revolver").GetComponent<Animator> ();
		// The sixth shot, then the trigger while it reloads.
		Do ("fire", "wait 0.5", "fire", "wait 0.5");
		Assert.True (anim.GetCurrentAnimatorStateInfo (0).IsName ("Reload"));
		// The bullet still counted is the sixth shot's, aimed at Point6; the pull during the
		// reload made none.
		Assert.Equal (1, Count<GunRotation> ());
		Do ("wait 1.5");
		Assert.True (anim.GetCurrentAnimatorStateInfo (0).IsName ("Idle"));
		Do ("fire", "wait 0.2");
		Assert.Equal (1, Count<GunRotation> ());
	}

	[Fact]
	public void GunFiresOncePerFiveSecondsAndItsBlastKills () {
		Launch ("gun");
		// Two pulls in consecutive frames make a single shell.
		Do ("wait 16", "aim 1 head", "fire", "fire");
		Assert.Equal (1, Count<GunBullet> ());
		Do ("wait 1");
		Assert.Equal (2, Host.Enemies ().Count);
		Assert.Equal (1, PlayerNav.Enemyskiiled);
		Do ("wait 1");
		Assert.Equal (1, Count<GunBullet> ());
		// About 3.5 s after the first shot the trigger makes no shell; at about 5 s it does.
		Do ("wait 1.5", "fire", "wait 0.02");
		Assert.Equal (0, Count<GunBullet> ());
		Do ("wait 1.5", "fire");
		Assert.Equal (1, Count<GunBullet> ());
	}

	[Fact]
	public void SawedOffParticlesHitByBodyPartAndTwoShotsNeedAReload () {
		Launch ("sawed");
		Do ("wait 16");
		List<AnimControll> e = Host.Enemies ();
		Do ("aim 1 hand", "fire", "wait 0.6", "aim 2 spine", "fire", "wait 0.6", "aim 3 head", "fire", "wait 0.6");
		// The third pull fell during the reload, so enemy 3 is untouched.
		Assert.Equal (new[] { 60, 25, 100 }, e.Select (x => x.enemyHP));
		Do ("wait 1.5", "fire", "wait 0.6", "aim 1 leg", "fire", "wait 0.6");
		Assert.Equal (new[] { 20, 25, 0 }, e.Select (x => Math.Max (x.enemyHP, 0)));
	}

	[Fact]
	public void ShotgunFiresFiveShotsThenReloads () {
		Launch ("shotgun");
		Do ("wait 16");
		// aim is taken anew each round, so after a kill, number 1 is the next live enemy.
		for (int i = 0; i < 6; i++) {
			Do ("aim 1 spine", "fire", "wait 0.6");
		}
		Assert.Equal (2, PlayerNav.Enemyskiiled);
		Assert.Equal (25, Host.Enemies () [0].enemyHP);
		Do ("wait 1.5", "aim 1 spine", "fire");
		Assert.Equal (3, PlayerNav.Enemyskiiled);
	}

	[Fact]
	public void ABulletFreezesTheWeaponStandInItsUseWeaponPose () {
		Launch ("revolver");
		Animation stand = game.scene.stand.GetComponent<Animation> ();
		Do ("aim WeaponStand", "fire", "wait 1");
		// The hit disables the stand's Animation, and the engine advances only enabled clocks, so
		// the 1 s UseWeapon clip still counts as playing after 4 s.
		Assert.False (stand.enabled);
		Do ("wait 3");
		Assert.True (stand.IsPlaying ("UseWeapon"));
	}

	[Fact]
	public void TheTouchHintHidesWhenNoFingerTouches () {
		Launch ("revolver");
		Do ("touch 1", "wait 1");
		Assert.True (game.scene.touchText.activeSelf);
		Do ("touch 0", "wait 0.02");
		// The hint hides within one frame of the count dropping to 0.
		Assert.False (game.scene.touchText.activeSelf);
	}

	[Fact]
	public void OnlineAnAdShowsAtTheStartOfflineNoneAndInetFollowsTheNetwork () {
		Launch ("revolver", true);
		Do ("wait 0.02");
		Assert.True (game.scene.moreVR.activeSelf);
		Assert.Contains ("[ad shown]", log.ToString ());
		Do ("offline", "wait 0.02");
		Assert.False (SDKReklam.Inet);
		// The second launch replaces the log, so the check below sees only the offline run's
		// output.
		Launch ("revolver");
		Do ("wait 0.02");
		Assert.False (game.scene.moreVR.activeSelf);
		Assert.DoesNotContain ("[ad shown]", log.ToString ());
		Do ("online", "wait 0.02");
		Assert.True (SDKReklam.Inet);
	}
}
