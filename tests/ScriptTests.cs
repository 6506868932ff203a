// Scripts attached by hand with the start's `add PATH Script` (P1..P6 of JOBS.md).
using UnityEngine;
using Xunit;

public class ScriptTests : Harness
{
	/// <summary>
	/// Holds W for three frames, then holds S and A together, then E, then Space, checking after
	/// each. The AssembleCenter transform is read separately from the player's rigidbody.
	/// </summary>
	[Fact]
	public void P1_keysPushThePlayerMoveTheObjectAndFireARock()
	{
		garage();
		run("add AssembleCenter buttonControl");
		frames(1);
		Transform self = find("AssembleCenter").transform;
		Vector3 start = self.position;
		// The player faces +x: W pushes it, and Space shoots, that way.
		AssembleCenter.player.transform.Rotate(new Vector3(0, 90, 0));
		run("key W down");
		frames(3);
		run("key W up");
		Assert.True(AssembleCenter.player.rigidbody.velocity.x > 0);
		// The player was turned toward +x, so W's push must leave the z velocity at 0 to three
		// decimals.
		Assert.Equal(0, AssembleCenter.player.rigidbody.velocity.z, 3);
		run("key S down");
		run("key A down");
		frames(5);
		run("key S up");
		run("key A up");
		frames(1);
		// Holding S and A for five frames must move the object exactly one unit back along both z
		// and x, to two decimals.
		Assert.Equal(start.z - 1, self.position.z, 2);
		Assert.Equal(start.x - 1, self.position.x, 2);
		run("key E down");
		frames(5);
		run("key E up");
		frames(1);
		// The expected value is 5 * 0.02 * 50 = 5, so five frames of E turn the object's y angle
		// by 5 degrees, to one decimal.
		Assert.Equal(5 * 0.02f * 50, self.eulerAngles.y, 1);
		run("key Space down");
		frames(1);
		run("key Space up");
		GameObject rock = GameObject.Find("rock");
		Assert.Equal(Color.red, rock.renderer.material.color);
		Assert.False(rock.rigidbody.useGravity);
		Assert.True(rock.rigidbody.velocity.magnitude > 40);
		frames(1);
		// One frame later the rock still has no z velocity, so its flight stays along the player's
		// facing.
		Assert.Equal(0, rock.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void P2_globalLosesWhenThePlayerHasNoHpAndBreaksTheEnemyOnceOnAWin()
	{
		arena();
		run("add floor MyGlobal");
		frames(1);
		Transform car = AssembleCenter.enemy.transform.Find("car");
		// With no player hp, the test expects a loss, an enemy hp of 0, and the car still parented
		// to the enemy.
		MyGlobal.player_hp = 0;
		frames(2);
		Assert.Equal(0, MyGlobal.enemy_hp);
		Assert.True(MyGlobal.isLost);
		Assert.False(MyGlobal.isWin);
		Assert.Same(AssembleCenter.enemy.transform, car.parent);

		// Restoring hp and clearing isLost lets the win branch run on the next frame.
		MyGlobal.player_hp = 100;
		MyGlobal.isLost = false;
		frames(1);
		Assert.True(MyGlobal.isWin);
		// On a win the car is detached from the enemy, gains a Rigidbody, and leaves the enemy
		// with no children.
		Assert.Null(car.parent);
		Assert.NotNull(car.GetComponent<Rigidbody>());
		Assert.Equal(0, AssembleCenter.enemy.transform.childCount);
		frames(1);
		// A further frame must not add a second Rigidbody, so the break happens only once.
		Assert.Single(car.gameObject.GetComponents<Rigidbody>());
	}

	[Fact]
	public void P3_enemyControlerBuildsItsCarAndCirclesTheOrigin()
	{
		arena();
		run("add enemy EnemyControler");
		frames(1);
		GameObject enemy = AssembleCenter.enemy;
		Assert.Equal("Enemy", enemy.tag);
		Assert.Equal(5000, enemy.rigidbody.mass);
		Assert.Equal(1.5f, enemy.rigidbody.drag);
		Assert.Equal(2, enemy.transform.Find("car/body").gameObject.GetComponents<MeshCollider>().Length);
		Assert.NotNull(AssembleCenter.car.transform.Find("shadow"));
		Vector3 before = enemy.transform.position;
		run("call enemy EnemyControler.AIcarMove");
		Vector3 after = enemy.transform.position;
		// AIcarMove keeps the distance from the origin in the x-z plane and turns the position 2
		// degrees about it, to two decimals.
		Assert.Equal(new Vector2(before.x, before.z).magnitude, new Vector2(after.x, after.z).magnitude, 3);
		Assert.Equal(2, Vector3.Angle(new Vector3(before.x, 0, before.z), new Vector3(after.x, 0, after.z)), 2);
	}

	[Fact]
	public void P4_parametersLowerTheCentreOfMass()
	{
		arena();
		Vector3 enemyCentre = AssembleCenter.enemy.rigidbody.centerOfMass;
		run("add player Car_Parameter");
		run("add floor Enemy_parameter");
		frames(1);
		// The player's centre is set to a fixed value, but the enemy's is offset from its value
		// before the script ran. For example, a starting (0,0,0) becomes (0,-3,3).
		Assert.Equal(new Vector3(0, -1, 0), AssembleCenter.player.rigidbody.centerOfMass);
		Assert.Equal(enemyCentre + new Vector3(0, -3, 3), AssembleCenter.enemy.rigidbody.centerOfMass);
	}

	[Fact]
	public void P5_bulletIsNamedIntoItsDamageThrustsAndGoesOnContact()
	{
		arena();
		GameObject missile = new GameObject("missile");
		missile.AddComponent<BoxCollider>();
		missile.AddComponent<Rigidbody>().useGravity = false;
		missile.transform.position = new Vector3(50, 5, 50);
		// Pitching 90 degrees about x points the missile's forward axis down, so thrust drives y
		// negative.
		missile.transform.eulerAngles = new Vector3(90, 0, 0);
		GameObject shell = new GameObject("cannon_bullet");
		shell.transform.position = new Vector3(-50, 5, -50);
		run("add missile bulletControl");
		run("add cannon_bullet bulletControl");
		shell.GetComponent<bulletControl>().setDamage(7);
		frames(2);
		bulletControl control = missile.GetComponent<bulletControl>();
		Assert.Equal(20, control.damage);
		Assert.Equal("ziDan_genZhongDaoDan_1", missile.tag);
		Assert.NotNull(missile.GetComponent<SelfDestory>());
		Assert.True(missile.rigidbody.velocity.y < -1);
		// The shell's setDamage(7), called before any frame, stays in place, and the shell is not
		// tagged.
		Assert.Equal(7, shell.GetComponent<bulletControl>().damage);
		Assert.Equal("Untagged", shell.tag);
		frames(30);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(missile == null);
		Assert.NotNull(GameObject.Find("missile_effect"));
	}

	[Fact]
	public void P6_effectFollowsItsShotAndTheForkWeaves()
	{
		arena();
		GameObject shot = new GameObject("shot");
		shot.transform.position = new Vector3(1, 2, 3);
		shot.transform.eulerAngles = new Vector3(0, 90, 0);
		new GameObject("effect");
		run("add effect DianCiPaoControl");
		find("effect").GetComponent<DianCiPaoControl>().effe = shot.transform;
		frames(1);
		// One frame copies the shot's position and its 90 degree yaw onto the effect.
		Assert.Equal(shot.transform.position, find("effect").transform.position);
		Assert.Equal(90, find("effect").transform.localEulerAngles.y, 2);

		foreach (string side in new[] { "left", "right" })
		{
			GameObject fork = new GameObject(side);
			GameObject child = new GameObject("half");
			child.transform.parent = fork.transform;
			new GameObject("tip").transform.parent = child.transform;
			run("add " + side + " daFeiBiaoControl");
			run("call " + side + " daFeiBiaoControl.setFatherCar @player");
		}
		frames(10);
		Transform left = find("left/half").transform, right = find("right/half").transform;
		// After ten frames both halves reach z = 10, with x values mirrored and not zero.
		Assert.Equal(10, left.localPosition.z, 2);
		Assert.Equal(-left.localPosition.x, right.localPosition.x, 3);
		Assert.NotEqual(0, left.localPosition.x, 1);
		Assert.Equal("ziDan_daFeiBiao_1", find("left").tag);

		// These scripts are added with no assertion following.
		foreach (string script in new[] { "LanceControl", "MyOwn", "enemy_hpUI", "LoadControl" }) run("add floor " + script);
		frames(1);
	}
}
