// Plays the Unity engine's host part: builds the scene, runs one frame a line of standard input
// ("time mouseX mouseY [held key or button ...]") and prints what is in the scene.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example
{
	//The scene as Unity would hold it: the box and bullet prefabs, a manager and a player
	public static void Load ()
	{
		Scene.Reset ();
		GameObject box = new GameObject ("box") { tag = "box" }, bullet = new GameObject ("bullet");
		box.AddComponent<Rigidbody> ();
		box.AddComponent<boxBehaviour> ();
		bullet.AddComponent<Rigidbody> ();
		bullet.AddComponent<bulletBehaviour> ().explosionPrefab = new GameObject ("explosion");
		GameObject manager = new GameObject ("manager"), player = new GameObject ("player");
		manager.AddComponent<GameManagerScript> ().boxPrefab = box;
		player.AddComponent<Camera> ();
		PlayerBehaviour p = player.AddComponent<PlayerBehaviour> ();
		p.boxPrefab = box;
		p.bulletPrefab = bullet;
		Object.Instantiate (manager, Vector3.zero, Quaternion.identity);
		Object.Instantiate (player, new Vector3 (4.5f, 1, -20), Quaternion.identity);
	}

	public static void Main ()
	{
		Load ();
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 3)
				continue;
			float[] n = w.Take (3).Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
			Scene.Frame (n[0], new Vector3 (n[1], n[2], 0), w.Skip (3).ToArray ());
			System.Console.WriteLine ("time " + n[0] + ", gravity " + Physics.gravity);
			foreach (GameObject g in Scene.objects) {
				Rigidbody r = g.rigidbody;
				System.Console.WriteLine ("  " + g.name + " " + g.transform.position + (r ? " velocity " + r.velocity + " angular " + r.angularVelocity + " useGravity " + r.useGravity : ""));
			}
		}
	}
}
