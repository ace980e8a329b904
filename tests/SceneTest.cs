using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a new run of the example's scene, with no saved preferences.</summary>
public abstract class SceneTest
{
	protected const string fireButton = "click 660 460", reloadButton = "click 750 497";
	protected readonly Scene scene;

	protected SceneTest()
	{
		File.Delete("playerprefs.txt");
		scene = new Scene();
	}

	protected void Play(string line, int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			scene.Play(line);
	}

	protected static (int, int) Ammo(WeaponGeneric weapon) => (weapon.ammo.currentAmmoInHolder, weapon.ammo.currentHoldersNum);

	protected static GameObject Find(string name) =>
		Object.FindObjectsOfType(typeof(Transform)).Select(found => ((Transform)found).gameObject).FirstOrDefault(found => found.name == name);
}
