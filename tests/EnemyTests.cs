using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// The mission scene with only the given enemy switched on.
	static void Only(EnemyAI enemy)
	{
		// Every listed enemy except the given one is switched off. Passing null switches all four
		// off.
		foreach(EnemyAI other in new EnemyAI[] { Scenes.ship, Scenes.tank, Scenes.vehicle, Scenes.launcher })
			other.gameObject.SetActive(other == enemy);
	}

	/// <summary>
	/// Unlike Play.Mission, no time is run here, so settings such as holdFire are in place before
	/// the first update.
	/// </summary>
	static void Mission()
	{
		Play.Fresh();
		Scenes.Start("Mission");
	}

	[Fact]
	public void AShipFiresBulletsAndMissilesAtThePlayer()
	{
		Play.Mission();
		Only(Scenes.ship);
		Vector3 start = Scenes.ship.transform.position;
		// Long enough for the ship to move, fire more than five bullets and launch at least one
		// missile.
		Scenes.Run(6.1f);
		Assert.NotEqual(start, Scenes.ship.transform.position);
		Assert.True(Play.Active("EnemyBullet(Clone)") > 5);
		Assert.True(Scenes.ship.machinegun.audio.isPlaying);
		Assert.True(Play.Active("EnemyMissile(Clone)") >= 1);
		Assert.Contains("AudioSource.Play: IncomingMissileWarning", Play.Said());

		// Hull and gun headings on either side of north.
		Play.Mission();
		Only(Scenes.ship);
		// A 5° heading with the target placed off to the other side checks that aiming works
		// across the 0/360 degree wrap.
		Scenes.ship.transform.eulerAngles = new Vector3(0, 5, 0);
		GameObject.FindWithTag("Player").transform.position = new Vector3(-50, 100, 1000);
		Scenes.Run(1);
		Assert.True(Play.Active("EnemyBullet(Clone)") > 0);
	}

	[Fact]
	public void ATankDrivesItsPathFiresAndIsRemovedAfterItsDeath()
	{
		Play.Mission();
		Only(Scenes.tank);
		Scenes.Run(3);
		Assert.Contains("Tank enters the trigger of WayPoint1", Play.Said());
		Assert.True(Play.Active("EnemyBullet(Clone)") > 0);
		Scenes.Run(2);
		Assert.Contains("Tank enters the trigger of WayPoint2", Play.Said());
		Scenes.tank.GetComponent<DamageReceiver>().ApplyDamage(200);
		Vector3 wreck = Scenes.tank.transform.position;
		// The wreck must stay put until just before 60 s and be gone just after.
		Scenes.Run(59.9f);
		Assert.Equal(wreck, Scenes.tank.transform.position);
		Scenes.Run(0.2f);
		Assert.False(Scenes.tank);

		// Hull and gun headings on either side of north.
		Play.Mission();
		Only(Scenes.tank);
		Scenes.tank.transform.eulerAngles = new Vector3(0, 5, 0);
		GameObject.FindWithTag("enemyAimTgt").transform.position = new Vector3(150, 100, 1000);
		Scenes.Run(1);
		Assert.True(Play.Active("EnemyBullet(Clone)") > 0);
	}

	[Fact]
	public void AHitVehicleIsThrownAndCountsTheKill()
	{
		Play.Mission();
		Only(Scenes.vehicle);
		Scenes.Run(1);
		Assert.True(Scenes.vehicle.render.enabled);
		Host.PressKey(KeyCode.Y);
		Scenes.Run(0.02f);
		Assert.False(Scenes.vehicle.rigidbody.useGravity);
		// A hit turns the vehicle into a falling physics body, stops its path and counts one kill
		// worth 100.
		Scenes.vehicle.GetComponent<DamageReceiver>().ApplyDamage(50);
		Scenes.Run(0.02f);
		Assert.True(Scenes.vehicle.rigidbody.useGravity);
		Assert.False(Scenes.vehicle.rigidbody.isKinematic);
		Assert.False(Scenes.vehicle.GetComponent<PathFollower>().enabled);
		Assert.Equal(1, MissionManager.Instance.CurrentMission.kills);
		Assert.Equal(100, ScoreManager.Instance.TotalMissionScore);
		Scenes.Run(10);
		Assert.False(Scenes.vehicle);

		Scenes.tank.GetComponent<DamageReceiver>().ApplyDamage(200);
		// Kills land 2.9 s and 3.1 s apart. The expected max multiplier of 2 depends on these
		// gaps.
		Scenes.Run(2.9f);
		Scenes.ship.GetComponent<DamageReceiver>().ApplyDamage(300);
		// A second hit on the dead ship must not add a kill, so the count stays at four.
		Scenes.ship.GetComponent<DamageReceiver>().ApplyDamage(300);
		Scenes.Run(3.1f);
		Scenes.launcher.GetComponent<DamageReceiver>().ApplyDamage(150);
		Assert.Equal(4, MissionManager.Instance.CurrentMission.kills);
		Assert.Equal(100 + 100 + 200 + 100, ScoreManager.Instance.TotalMissionScore);
		Assert.Equal(2, ScoreManager.Instance.MaxMultiplier);
	}

	[Fact]
	public void ALauncherFiresMissilesUntilDestroyed()
	{
		Play.Mission();
		Only(Scenes.launcher);
		Scenes.Run(4.1f);
		Assert.True(Play.Active("EnemyMissile(Clone)") >= 1);
		Assert.Contains("AudioSource.Play: IncomingMissileWarning", Play.Said());
		Scenes.launcher.GetComponent<DamageReceiver>().ApplyDamage(150);
		Scenes.Run(2);
		// After the launcher's death, 4 more seconds must produce no output at all.
		Play.Forget();
		Scenes.Run(4);
		Assert.Equal("", Play.Said());
	}

	[Fact]
	public void EnemiesHoldFireOutOfRangeOnOrderAndOnceDead()
	{
		Play.Mission();
		Only(Scenes.ship);
		// A range of 10 keeps the player out of both gun and missile range.
		Scenes.ship.shootDistance = Scenes.ship.missileDistance = 10;
		Scenes.Run(6.1f);
		Assert.Equal(0, Play.Active("EnemyBullet(Clone)") + Play.Active("EnemyMissile(Clone)"));
		Assert.False(Scenes.ship.machinegun.audio.isPlaying);

		Mission();
		Only(Scenes.tank);
		Scenes.tank.holdFire = true;
		Scenes.Run(3);
		Assert.Contains("Tank enters the trigger of WayPoint1", Play.Said());
		Assert.Equal(0, Play.Active("EnemyBullet(Clone)"));

		Play.Mission();
		Only(Scenes.ship);
		Scenes.Run(1);
		Scenes.ship.GetComponent<DamageReceiver>().ApplyDamage(300);
		// The gun sound must stop within 0.6 s of death, and no new shots may appear afterwards.
		Scenes.Run(0.6f);
		Assert.False(Scenes.ship.machinegun.audio.isPlaying);
		int fired = Play.Active("EnemyBullet(Clone)") + Play.Active("EnemyMissile(Clone)");
		Scenes.Run(6);
		Assert.Equal(fired, Play.Active("EnemyBullet(Clone)") + Play.Active("EnemyMissile(Clone)"));
	}

	[Fact]
	public void WayPointsRedirectEnemiesOnlyAndTheTestPosShowsTheDistance()
	{
		Play.Mission();
		Only(null);
		WayPointController wp = System.Linq.Enumerable.First(Host.objects, g => g.name == "WayPoint1").GetComponent<WayPointController>();
		PathFollower crate = Scenes.Add<PathFollower>("Crate");
		// A PathFollower that is not an enemy must not be redirected, but the tank must be sent on
		// to the next waypoint.
		wp.SendMessage("OnTriggerEnter", crate.gameObject.AddComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		wp.SendMessage("OnTriggerEnter", Scenes.tank.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
		Assert.Null(crate.wayPoint);
		Assert.Same(wp.nextWayPoint, Scenes.tank.GetComponent<PathFollower>().wayPoint);

		GameObject player = GameObject.FindWithTag("Player");
		player.transform.position = new Vector3(0, 100, 100);
		Scenes.Run(0.02f);
		// The last output line is the DefendTarget-to-player distance in default float text, which
		// relies on the invariant culture set in Fresh.
		Assert.EndsWith((GameObject.FindWithTag("DefendTarget").transform.position - player.transform.position).magnitude + "\n", Play.Said());
	}
}
