/*
 * Builds the scene from GameObjects in code and wires the scripts' fields to them. Each Make adds
 * its object to the engine's scene at once. Engine.Prefab then takes the enemy, the revolver
 * bullet and the gun's shell back out, with their children, so they run only as copies made by
 * Instantiate. Of the four weapons made on the player, only the one matching the weapon argument
 * stays active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The game scene, built in code as the engine would load it: the player on its path of points,
// the enemy prefab, the weapons on the player, the weapon stand, the touch hint and the ad banner.
public class Level {
	/// <summary>
	/// Ordered like the weapons array in the constructor; a name outside this list leaves every
	/// weapon inactive.
	/// </summary>
	public static readonly string[] Weapons = { "revolver", "gun", "sawed", "shotgun" };
	/// <summary>
	/// The spawn loop uses these in turn: Spawn1 gets x+, Spawn2 x-, and Spawn5 x+ again.
	/// </summary>
	static readonly string[] SpawnTags = { "x+", "x-", "z+", "z-" };
	static readonly Vector3[] Points = {
		new Vector3 (0, 1.5f, 0), new Vector3 (30, 1.5f, 0), new Vector3 (30, 1.5f, 30),
		new Vector3 (0, 1.5f, 30), new Vector3 (-30, 1.5f, 15), new Vector3 (0, 1.5f, -40),
	};

	public GameObject player, red, youWin, stand, touchText, moreVR;
	public Text hp;
	// Aim markers, and the muzzles that the host turns toward what the player looks at.
	public readonly List<GameObject> marks = new List<GameObject> (), muzzles = new List<GameObject> ();

	/// <summary>
	/// Position is set before parenting, and the parent setter does not move the child, so at is a
	/// world position.
	/// </summary>
	static GameObject Make (string name, Vector3 at, GameObject parent = null, string tag = "Untagged") {
		var o = new GameObject (name) { tag = tag };
		o.transform.position = at;
		o.transform.parent = parent?.transform;
		return o;
	}

	/// <summary>
	/// The engine's colliders are spheres; a touching pair with a trigger gets OnTriggerEnter, and
	/// particles hit only solid ones.
	/// </summary>
	static Collider Sphere (GameObject o, float radius, bool trigger) {
		Collider c = o.AddComponent<Collider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// The first clip becomes the default that Play() with no name plays; with no clips, clips[0]
	/// throws.
	/// </summary>
	static Animation Clips (GameObject o, params (string, float)[] clips) {
		Animation a = o.AddComponent<Animation> ();
		a.clip = clips [0].Item1;
		foreach ((string name, float length) in clips) {
			a.clips [name] = length;
		}
		return a;
	}

	/// <summary>
	/// One unit ahead of the player along z, and a child of the weapon, so it shows and hides with
	/// it.
	/// </summary>
	GameObject Muzzle (GameObject weapon) {
		GameObject m = Make (weapon.name + "Muzzle", player.transform.position + new Vector3 (0, 0, 1), weapon);
		muzzles.Add (m);
		return m;
	}

	public Level (string weapon) {
		Vector3 start = new Vector3 (0, 1.5f, -20);
		player = Make ("CardboardMain", start);
		PlayerNav nav = player.AddComponent<PlayerNav> ();
		player.AddComponent<NavMeshAgent> ();
		Sphere (player, 0.5f, false);
		player.AddComponent<DeathAnim> ();
		Clips (player, ("Death", 2f));
		hp = Make ("HPText", start).AddComponent<Text> ();
		hp.text = "100";
		nav.Red = red = Make ("Red", start);
		nav.YOUWIN = youWin = Make ("YOUWIN", start);
		red.SetActive (false);
		youWin.SetActive (false);

		GameObject[] points = new GameObject[6];
		for (int p = 0; p < 6; p++) {
			points [p] = Make ("Point" + (p + 1), Points [p], null, "Point" + (p + 1));
			Sphere (points [p], 0.5f, true);
		}
		nav.point1 = points [0];
		nav.point2 = points [1];
		nav.point3 = points [2];
		nav.point4 = points [3];
		nav.point5 = points [4];
		nav.point6 = points [5];
		// Three spawn points for each of Point1..Point5, on the ground around it.
		Vector3[] around = { new Vector3 (-5, -1.5f, 6), new Vector3 (5, -1.5f, 6), new Vector3 (0, -1.5f, 9) };
		nav.spawnpoints = new GameObject[15];
		for (int s = 0; s < 15; s++) {
			// s / 3 picks Point1..Point5, s % 3 the offset and s % 4 the tag. For s = 7 this gives
			// Spawn8 at (30, 1.5, 30) + (5, -1.5, 6) = (35, 0, 36), tagged z-.
			nav.spawnpoints [s] = Make ("Spawn" + (s + 1), Points [s / 3] + around [s % 3], null, SpawnTags [s % 4]);
		}

		// Made at the origin so the parts' positions are offsets from the body; a clone moved to
		// its spawn carries them along.
		GameObject enemy = Make ("Enemy", new Vector3 ());
		enemy.AddComponent<AnimControll> ();
		enemy.AddComponent<Animator> ();
		enemy.AddComponent<AudioSource> ();
		Sphere (Make ("Head", new Vector3 (0, 1.7f, 0), enemy, "EnemyHead"), 0.2f, false);
		Sphere (Make ("Spine", new Vector3 (0, 1.2f, 0), enemy, "EnemySprine"), 0.25f, false);
		Sphere (Make ("Hand", new Vector3 (0.3f, 0.8f, 0), enemy, "EnemyHand"), 0.15f, false);
		Sphere (Make ("Leg", new Vector3 (0, 0.35f, 0), enemy, "EnemyLeg"), 0.25f, false);
		// Called after the parts exist, since it removes the whole tree from the scene.
		Engine.Prefab (enemy);
		nav.EnemyPrefab = enemy;

		GameObject revolver = Make ("Revolver", start, player);
		Fire fire = revolver.AddComponent<Fire> ();
		Animator anim = revolver.AddComponent<Animator> ();
		// Once these times pass, the engine puts the Animator back to Idle.
		anim.lengths ["Fire"] = 0.4f;
		anim.lengths ["Reload"] = 1.5f;
		revolver.AddComponent<AudioSource> ();
		fire.gun = revolver;
		fire.bulspawnpoint = Muzzle (revolver);
		fire.bullet = Make ("Bullet", new Vector3 (), null, "Bullet");
		fire.bullet.AddComponent<GunRotation> ();
		// With gravity off, the engine moves the bullet only by its velocity; the shell below
		// keeps gravity on.
		fire.bullet.AddComponent<Rigidbody> ().useGravity = false;
		Sphere (fire.bullet, 0.1f, true);
		Engine.Prefab (fire.bullet);

		GameObject gun = Make ("Gun", start, player);
		GunFire gunFire = gun.AddComponent<GunFire> ();
		Clips (gun, ("Gun", 0.5f), ("GunReload", 2f));
		gun.AddComponent<AudioSource> ();
		gunFire.bulletpos = Muzzle (gun);
		GameObject shell = gunFire.gunbullet = Make ("GunBullet", new Vector3 ());
		GunBullet bullet = shell.AddComponent<GunBullet> ();
		shell.AddComponent<Rigidbody> ();
		Sphere (shell, 0.1f, true);
		shell.AddComponent<AudioSource> ();
		bullet.particle = Make ("Sparks", new Vector3 (), shell).AddComponent<ParticleSystem> ();
		bullet.particle1 = Make ("Smoke", new Vector3 (), shell).AddComponent<ParticleSystem> ();
		GameObject blast = Make ("Blast", new Vector3 (), shell);
		blast.AddComponent<GunBullRadius> ();
		// As the shell's child, the blast sphere never touches the shell, since colliders under
		// one root skip each other.
		Sphere (blast, 1.5f, true);
		Engine.Prefab (shell);

		GameObject sawed = Make ("Sawed", start, player);
		FireSawed fireSawed = sawed.AddComponent<FireSawed> ();
		fireSawed.particle = Spray (sawed, "SawedFire", "SawedReload", out fireSawed.fireposition, out fireSawed.smoke);

		GameObject shotgun = Make ("Shotgun", start, player);
		FireShotgun fireShotgun = shotgun.AddComponent<FireShotgun> ();
		fireShotgun.particle = Spray (shotgun, "ShotGun", "ShotGunReload", out fireShotgun.fireposition, out fireShotgun.smoke);
		GameObject[] weapons = { revolver, gun, sawed, shotgun };
		for (int w = 0; w < 4; w++) {
			// An inactive weapon takes its children out too, so their scripts never get Start or
			// Update.
			weapons [w].SetActive (Weapons [w] == weapon);
		}

		// Both markers start ten units ahead of the player until the host moves them onto a
		// target.
		marks.Add (Make ("bulrotation", start + new Vector3 (0, 0, 10)));
		marks.Add (Make ("gunbulletrotation", start + new Vector3 (0, 0, 10)));

		stand = Make ("WeaponStand", start + new Vector3 (4, 0, 3));
		Sphere (stand, 0.5f, true);
		// The stand's script is given the stand itself as the object to animate.
		stand.AddComponent<ColliderPosition> ().animation1 = stand;
		Clips (stand, ("UseWeapon", 1f));

		touchText = Make ("TouchText", start);
		Make ("Touch", start).AddComponent<Touchtest> ().text = touchText;
		moreVR = Make ("moreVR", start);
		moreVR.SetActive (false);
		Make ("Reklam", start).AddComponent<ReklamLoad> ().moreVR = moreVR;
	}

	// The sawed-off and the shotgun: clips, sound, a muzzle, smoke and the particles that hit.
	ParticleSystem Spray (GameObject weapon, string fire, string reload, out GameObject muzzle, out GameObject smoke) {
		Clips (weapon, (fire, 0.5f), (reload, 2f));
		weapon.AddComponent<AudioSource> ();
		muzzle = Muzzle (weapon);
		smoke = Make (weapon.name + "Smoke", weapon.transform.position, weapon);
		smoke.AddComponent<ParticleSystem> ();
		GameObject o = Make (weapon.name + "Particles", weapon.transform.position, weapon);
		o.AddComponent<SawedFire> ();
		return o.AddComponent<ParticleSystem> ();
	}
}
