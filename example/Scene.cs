// The example: the editor's part of the engine. It builds one scene in code from the scripts in
// src/ and plays it, one frame per line of standard input, printing what each frame shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Builds the whole scene in its constructor and then drives it. Play turns one input line into
/// held keys, a mouse position and direct edits, then runs one engine frame. Report prints the
/// state that frame left.
/// </summary>
public class Scene
{
	public readonly GameObject player, crate, barrel, wall, pickup, flash;
	public readonly WeaponManager manager;
	public readonly WeaponsBasicUI ui;
	public readonly WeaponGeneric rifle, grenades, rockets, freeGun, sniper;
	/// <summary>
	/// The main camera. MakeWeapon gives it to every weapon as NormalCamera, so it must be set
	/// before the first MakeWeapon call.
	/// </summary>
	readonly Camera view;

	public Scene()
	{
		// Engine state is static. This clears the objects, time, input and saved preferences of
		// any earlier scene. It must run before the first GameObject is made, because each new
		// GameObject registers itself with the engine.
		Engine.Reset();
		// totalScore is static too, so without this it would keep an earlier scene's kills.
		WeaponGeneric.totalScore = 0;
		var camera = Make("Camera", new Vector3(0, 0.5f, 0));
		// Camera.main finds the camera by this tag.
		camera.tag = "MainCamera";
		view = camera.AddComponent<Camera>();
		player = Make("Player", new Vector3());
		player.tag = "Player";
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		// Setting the parent keeps the world position, so the camera stays 0.5 above the player
		// and follows every move.
		camera.transform.parent = player.transform;
		manager = player.AddComponent<WeaponManager>();
		ui = player.AddComponent<WeaponsBasicUI>();
		ui.primaryAmmoText = Make("PrimaryAmmo", new Vector3()).AddComponent<GUIText>();
		ui.secondaryAmmoText = Make("SecondaryAmmo", new Vector3()).AddComponent<GUIText>();
		// The chained assignment parents the secondary text first and then the primary one, both
		// under the player.
		ui.primaryAmmoText.transform.parent = ui.secondaryAmmoText.transform.parent = player.transform;

		// Prefabs: inactive templates that the scripts clone.
		var decal = Template("Decal");
		// The Renderer puts the wreck in the engine's visibility pass, which sends it
		// OnBecameVisible and OnBecameInvisible.
		var wreck = Template("CrateWreck");
		wreck.AddComponent<Renderer>();
		var wreckTimer = wreck.AddComponent<TimedDestruction>();
		wreckTimer.lifeTime = 1;
		wreckTimer.onlyIfNotVisible = true;
		var explosion = Template("Explosion");
		explosion.AddComponent<TimedDestruction>().lifeTime = 1;
		// The missile templates stay inactive, and the launchers are given their Rigidbody as the
		// thing to fire.
		var grenade = MakeMissile("Grenade", explosion);
		grenade.explosible = true;
		grenade.explosionSize = 3;
		grenade.gameObject.AddComponent<Renderer>();
		var rocket = MakeMissile("Rocket", explosion);

		// The last three arguments are rounds per holder, holders held and the holder limit. The
		// rifle starts with 5 rounds and 3 of at most 5 holders.
		rifle = MakeWeapon("Rifle", Weapon.Guns, WeaponType.projective, 5, 3, 5);
		rifle.fireRate = 0.25f;
		rifle.ReloadTime = 1;
		rifle.createDecals = true;
		flash = Make("MuzzleFlash", new Vector3());
		var smoke = Make("Smoke", new Vector3());
		smoke.transform.parent = rifle.transform;
		rifle.gameObject.AddComponent<WeaponFX>().FXs = new[]
		{
			new weaponFX { caption = "flash", FXObject = flash, resetTransform = true, ActivityTime = 0.25f },
			new weaponFX { caption = "smoke", FXObject = smoke, randomize = true, ActivityTime = 0.25f },
		};
		var sounds = rifle.gameObject.AddComponent<WeaponSounds>();
		sounds.idleSound = new AudioClip { name = "idle", length = 1 };
		sounds.fireSound = new AudioClip { name = "fire", length = 0.25f };
		sounds.reloadSound = new AudioClip { name = "reload", length = 1 };
		var animations = rifle.gameObject.AddComponent<WeaponAnimation>();
		animations.idleAnimation = new AnimationClip { name = "idle", length = 1 };
		animations.fireAnimation = new AnimationClip { name = "fire", length = 0.75f };
		animations.reloadAnimation = new AnimationClip { name = "reload", length = 0.75f };
		foreach (var clip in new[] { animations.idleAnimation, animations.fireAnimation, animations.reloadAnimation })
			rifle.animation.AddClip(clip, clip.name);

		// Under the rifle, the launcher is active in hierarchy only while the rifle is. It is the
		// rifle slot's secondary weapon.
		grenades = MakeWeapon("GrenadeLauncher", Weapon.Guns, WeaponType.missile, 1, 3, 3);
		grenades.missile = grenade.rigidbody;
		grenades.missileSpeed = 6;
		grenades.damage = 2;
		grenades.transform.parent = rifle.transform;
		rockets = MakeWeapon("RocketLauncher", Weapon.RocketLauncher, WeaponType.missile, 1, 2, 2);
		rockets.missile = rocket.rigidbody;
		rockets.missileSpeed = 6;
		rockets.damage = 5;
		rockets.gunID = 1;
		freeGun = MakeWeapon("FreeGun", Weapon.Free, WeaponType.projective, 1, 1, 1);
		freeGun.gunID = 2;
		sniper = MakeWeapon("Sniper", Weapon.Guns, WeaponType.projective, 5, 2, 2);
		// Keys 1 to 4 pick the slots, and the sniper slot starts disabled.
		manager.weapons = new[]
		{
			new WeaponClass { caption = "Rifle", weaponScript = rifle, secondaryWeaponScript = grenades, activationKey = KeyCode.Alpha1 },
			new WeaponClass { caption = "Rockets", weaponScript = rockets, activationKey = KeyCode.Alpha2 },
			new WeaponClass { caption = "Free gun", weaponScript = freeGun, activationKey = KeyCode.Alpha3 },
			new WeaponClass { caption = "Sniper", weaponScript = sniper, activationKey = KeyCode.Alpha4, enabled = false },
		};

		// The crate is straight ahead of the camera and fills z 9 to 11. The wall at 14.5 with
		// depth 2 fills 13.5 to 15.5, behind the crate and the barrel.
		var crateMaterial = Target("Crate", new Vector3(0, 0, 10), new Vector3(2, 2, 2), MaterialType.destructable, decal);
		crateMaterial.durability = 3;
		crateMaterial.wreck = wreck;
		crate = crateMaterial.gameObject;
		barrel = Target("Barrel", new Vector3(3, 0, 10), new Vector3(1, 2, 1), MaterialType.reactive, decal).gameObject;
		// With a Rigidbody, the barrel is moved in each physics step and its contacts send
		// OnCollisionEnter. Mass 20 turns a force into a twentieth of it as velocity.
		barrel.AddComponent<Rigidbody>().mass = 20;
		wall = Target("Wall", new Vector3(0, 0, 14.5f), new Vector3(20, 10, 2), MaterialType.basic, decal).gameObject;
		pickup = Make("AmmoPickup", new Vector3(-3, 0, 0));
		pickup.AddComponent<SimplePickup>().ammoAmountToAdd = 13;
	}

	static GameObject Make(string name, Vector3 position)
	{
		var made = new GameObject(name);
		made.transform.position = position;
		return made;
	}

	/// <summary>
	/// The engine gives inactive objects no Start, Update, physics or visibility, and Instantiate
	/// activates the clones. SetActive(false) sends no OnEnable, because the object is then
	/// inactive.
	/// </summary>
	static GameObject Template(string name)
	{
		var template = new GameObject(name);
		template.SetActive(false);
		return template;
	}

	static Missile MakeMissile(string name, GameObject effect)
	{
		// The cast on the next line assumes that adding Missile leaves a SphereCollider on the
		// template.
		var missile = Template(name).AddComponent<Missile>();
		((SphereCollider)missile.collider).radius = 0.25f;
		missile.fxPrefab = effect;
		return missile;
	}

	static MaterialGeneric Target(string name, Vector3 position, Vector3 size, MaterialType type, GameObject decal)
	{
		var target = Make(name, position);
		target.AddComponent<BoxCollider>().size = size;
		var material = target.AddComponent<MaterialGeneric>();
		material.type = type;
		material.decal = decal;
		return material;
	}

	/// <summary>
	/// ammo holds both the limits and the current counts, while ammoVals holds only the starting
	/// counts.
	/// </summary>
	WeaponGeneric MakeWeapon(string name, Weapon kind, WeaponType type, int rounds, int holders, int maxHolders)
	{
		var weapon = Make(name, new Vector3()).AddComponent<WeaponGeneric>();
		weapon.typeGun = kind;
		weapon.type = type;
		weapon.NormalCamera = view;
		weapon.ammo = new AmmoHolder { maxInHolder = rounds, currentAmmoInHolder = rounds, maxHolders = maxHolders, currentHoldersNum = holders };
		weapon.ammoVals = new AmmoHolder { currentAmmoInHolder = rounds, currentHoldersNum = holders };
		return weapon;
	}

	/// <summary>One frame: held key names, "click X Y", "move X Y Z" and "score N".</summary>
	public void Play(string line)
	{
		// Take the line "alpha1 click 400 300": it holds Alpha1 and holds the mouse at (400, 300).
		// The words after click, move and score are taken by ++i, so a line that ends early
		// throws. Unknown words are printed and skipped, and the frame still runs.
		var keys = new List<KeyCode>();
		Vector3? click = null;
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < words.Length; i++)
			if (words[i] == "click")
				click = new Vector3(Number(words[++i]), Number(words[++i]), 0);
			else if (words[i] == "move")
				player.transform.position = new Vector3(Number(words[++i]), Number(words[++i]), Number(words[++i]));
			else if (words[i] == "score")
				Score((int)Number(words[++i]));
			else if (Enum.TryParse(words[i], true, out KeyCode key))
				keys.Add(key);
			else
				Console.WriteLine("unknown input: " + words[i]);
		// Input is set before the frame so that the scripts read it. A GUI button fires only when
		// the mouse was up the frame before, so two presses need a line without click between
		// them.
		Input.Set(keys, click);
		Engine.Frame();
	}

	/// <summary>
	/// With the invariant culture, "0.5" parses the same under any system locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	/// <summary>The game's kill count: each weapon's saved score and the kills that unlock guns.</summary>
	void Score(int kills)
	{
		// Every weapon gets the count first, and then the shared static total is set.
		foreach (var weapon in new[] { rifle, grenades, rockets, freeGun, sniper })
			weapon.SetScore(kills);
		WeaponGeneric.totalScore = kills;
	}

	public string Report()
	{
		var text = new StringBuilder();
		text.AppendLine(FormattableString.Invariant($"t={Time.time:0.00} cursor {(Screen.lockCursor ? "locked" : "free")}, {(Screen.showCursor ? "shown" : "hidden")}"));
		text.AppendLine("  texts \"" + ui.primaryAmmoText.text + "\" \"" + ui.secondaryAmmoText.text + "\"");
		// The engine clears this list before each frame's OnGUI, so only this frame's drawings
		// appear.
		foreach (var drawn in GUI.drawn)
			text.AppendLine("  " + drawn);
		foreach (var slot in manager.weapons)
			text.AppendLine("  " + Describe(slot.weaponScript) + (slot.secondaryWeaponScript ? "; secondary " + Describe(slot.secondaryWeaponScript) : ""));
		// Only components on active objects are found, so the templates are left out. Only root
		// objects are listed, and for targets the child count is shown as decals.
		foreach (Transform item in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			if (item.parent == null)
				text.AppendLine("  " + item.gameObject.name + " " + item.position
					+ (item.GetComponent(typeof(MaterialGeneric)) is MaterialGeneric material ? $" durability {material.durability}, decals {item.childCount}" : ""));
		return text.ToString();
	}

	static string Describe(WeaponGeneric weapon)
	{
		// For example, "Rifle shown <status> 5/3" gives the rounds in the holder, then the
		// holders.
		var text = $"{weapon.gameObject.name} {(weapon.gameObject.activeInHierarchy ? "shown" : "hidden")} {weapon.weaponStatus} {weapon.ammo.currentAmmoInHolder}/{weapon.ammo.currentHoldersNum}";
		// Calling IsPlaying lets the animation move on to a queued clip whose turn has come.
		if (weapon.GetComponent(typeof(WeaponAnimation)) is WeaponAnimation animations)
			text += ", animation " + (new[] { animations.idleAnimation, animations.fireAnimation, animations.reloadAnimation }
				.FirstOrDefault(clip => weapon.animation.IsPlaying(clip.name))?.name ?? "none");
		// A missing AudioSource converts to false, so no sound part is added.
		if (weapon.audio)
			text += ", sound " + (weapon.audio.isPlaying ? weapon.audio.clip.name : "none");
		if (weapon.GetComponent(typeof(WeaponFX)) is WeaponFX effects)
			foreach (var effect in effects.FXs)
				text += ", " + effect.caption + (effect.FXObject.activeSelf ? " on" : " off");
		return text;
	}
}

public static class Program
{
	public static void Main()
	{
		var scene = new Scene();
		// Each input line plays one frame and prints its report, and the loop ends at the end of
		// input.
		for (string line; (line = Console.ReadLine()) != null; )
		{
			scene.Play(line);
			Console.Write(scene.Report());
		}
	}
}
