// One test a job, from the example's scene, driven by frames as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	static readonly Vector3 Sky = new Vector3 (600, 240, 0);	//over empty space, clear of a new bullet too

	//The screen point over a world point on the wall's plane, seen from the player at (4.5, 1, -20)
	static Vector3 Over (float x, float y) => new Vector3 (320 + (x - 4.5f) * 20.78461f, 240 + (y - 1) * 20.78461f, 0);

	/// <summary>
	/// In scene order, so box indices follow the order the manager instantiated them.
	/// </summary>
	static GameObject[] All (string name) => Scene.objects.Where (g => g.name == name).ToArray ();

	static void Near (Vector3 expected, Vector3 actual) => Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);

	/// <summary>
	/// The first frame at time 0 with nothing held runs Start; keys given to the second frame then
	/// count as just pressed.
	/// </summary>
	static Rigidbody WallAt (float time, Vector3 mouse, params string[] held)
	{
		Example.Load ();
		Scene.Frame (0, mouse);
		Scene.Frame (time, mouse, held);
		// With the wall formula from BoxWall, i = 4 gives (4 % 10, 4 / 10 * 2 + 1, 0) = (4, 1, 0).
		return All ("box")[4].rigidbody;	//the box at (4, 1, 0)
	}

	[Fact]
	public void BoxWall ()
	{
		Example.Load ();
		Scene.Frame (0, Sky);
		GameObject[] boxes = All ("box");
		Assert.Equal (30, boxes.Length);
		// Ten columns, three rows two apart: i = 13 gives (3, 3, 0).
		for (int i = 0; i < 30; i ++)
			Near (new Vector3 (i % 10, i / 10 * 2 + 1, 0), boxes[i].transform.position);
	}

	[Fact]
	public void ReverseGravityWhileHeld ()
	{
		Example.Load ();
		Scene.Frame (0, Sky, "v");
		// Still held in a second frame, so gravity stays reversed; the frame at 0.1 releases it.
		Scene.Frame (0.05f, Sky, "v");
		Near (new Vector3 (0, 9.81f, 0), Physics.gravity);
		Scene.Frame (0.1f, Sky);
		Near (new Vector3 (0, -9.81f, 0), Physics.gravity);
	}

	[Fact]
	public void ShootTowardTheCursor ()
	{
		Example.Load ();
		Scene.Frame (0, Over (4, 1), "mouse0");
		Rigidbody bullet = All ("bullet").Single ().rigidbody;
		Near (new Vector3 (4.5f, 2, -18), bullet.transform.position);
		Vector3 aim = new Vector3 (-0.4875f, -1, 17.5f);	//from there to where the cursor's ray meets the box
		// Same direction as aim, scaled to a speed of 20.
		Near (aim / aim.magnitude * 20, bullet.velocity);
		Example.Load ();
		Scene.Frame (0, Sky, "mouse0");
		Near (new Vector3 (11.173f, 0, 16.588f), All ("bullet").Single ().rigidbody.velocity);
	}

	[Fact]
	public void DropABox ()
	{
		WallAt (0.1f, Over (4, 1), "mouse1");
		// Index 30 is the dropped box, listed after the 30 wall boxes.
		Near (new Vector3 (4.01f, 1.5f, -0.5f), All ("box")[30].transform.position);
		Scene.Frame (0.2f, Sky);
		Scene.Frame (0.3f, Sky, "mouse1");
		// The second press finds no new box added, so the count stays at 31.
		Assert.Equal (31, All ("box").Length);
	}

	[Fact]
	public void PushAndSpin ()
	{
		Rigidbody box = WallAt (0, Over (4.3f, 1), "b");
		// Over (4.3, 1) points 0.3 to the right of the box centre, so the push is off centre and
		// gives the box spin.
		Assert.True (box.velocity.z > 19.9f && box.velocity.x < 0 && box.angularVelocity.y < -1);
	}

	[Fact]
	public void PullMoreGently ()
	{
		Rigidbody box = WallAt (0, Over (4.3f, 1), "n");
		Assert.True (box.velocity.z < -7.9f && box.velocity.z > -8);
	}

	[Fact]
	public void StopTheBodyUnderTheCursor ()
	{
		Rigidbody box = WallAt (0.01f, Over (4.3f, 1), "b");
		// A frame with nothing held releases "b" before "m" is pressed.
		Scene.Frame (0.02f, Over (4.3f, 1));
		Scene.Frame (0.03f, Over (4.3f, 1), "m");
		Near (Vector3.zero, box.velocity);
		Near (Vector3.zero, box.angularVelocity);
	}

	[Fact]
	public void BoxUpkeep ()
	{
		Example.Load ();
		Scene.Frame (0, Sky);
		GameObject[] boxes = All ("box");
		boxes[0].rigidbody.sleeping = true;
		// Below y = -20; the next frame must remove it, so the object then tests false.
		boxes[1].transform.position = new Vector3 (1, -21, 0);
		Scene.Frame (0.1f, Sky);
		Assert.False (boxes[0].rigidbody.IsSleeping ());
		Assert.False (boxes[1]);
	}

	[Fact]
	public void FlipGravityOnRelease ()
	{
		WallAt (0.1f, Sky, "g");
		Assert.All (All ("box"), b => Assert.True (b.rigidbody.useGravity));
		Scene.Frame (0.2f, Sky);
		Assert.All (All ("box"), b => Assert.False (b.rigidbody.useGravity));
	}

	[Fact]
	public void StopAllBoxesOnRelease ()
	{
		Rigidbody box = WallAt (0.01f, Over (4.3f, 1), "b");
		Scene.Frame (0.02f, Sky, "h");
		Assert.True (box.velocity.z > 0);	//pressed, not yet released
		Scene.Frame (0.03f, Sky);
		Assert.All (All ("box"), b => Assert.Equal (Vector3.zero, b.rigidbody.velocity + b.rigidbody.angularVelocity));
	}

	[Fact]
	public void BulletLifetime ()
	{
		Example.Load ();
		Scene.Frame (0, Sky, "mouse0");
		Scene.Frame (4.9f, Sky);
		Vector3 last = All ("bullet").Single ().transform.position;
		// Update runs before the stub moves bodies, so the bullet is destroyed at its position
		// from the 4.9 frame, where the explosion must appear.
		Scene.Frame (5.1f, Sky);
		Assert.Empty (All ("bullet"));
		Near (last, All ("explosion").Single ().transform.position);
	}

	[Fact]
	public void BulletHitsABox ()
	{
		Rigidbody box = WallAt (0, Over (4, 1), "mouse0");
		for (int i = 1; i < 30; i ++)
			Scene.Frame (i * 0.05f, Sky);
		Assert.Empty (All ("bullet"));
		Assert.False (box);
		Assert.True (All ("explosion").Single ().transform.position.z > -2);
		box = WallAt (0, Over (4, 1));
		// With the tag no longer "box", the bullet must pass this box by, so both survive the 29
		// frames.
		box.gameObject.tag = "crate";
		Scene.Frame (0.1f, Over (4, 1), "mouse0");
		for (int i = 1; i < 30; i ++)
			Scene.Frame (0.1f + i * 0.05f, Sky);
		Assert.Single (All ("bullet"));
		Assert.True (box);
	}
}
