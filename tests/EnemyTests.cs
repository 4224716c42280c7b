/*
 * Checks the ordinary enemies and the player-side helpers: the first boss's zones and hitboxes,
 * the mushroom, the bat and boar health, waypoint patrols, both easing cameras and the sword
 * collider. Objects are built the way a scene would hold them, using helpers for waypoints, for
 * patrols and for a bat carrying a two-point health bar. Tests drive them with trigger enter and
 * exit messages and with timed World steps, then read animator flags, health, velocities and
 * positions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
    static Transform Point(float x, float y)
    {
        Transform point = new GameObject("Waypoint").transform;
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    static T Patrolling<T>(GameObject go) where T : Zip_Patrol
    {
        go.AddComponent<SpriteRenderer>();
        T patrol = go.AddComponent<T>();
        // A single waypoint at the object's own position gives the patrol a target without moving
        // the object.
        patrol.waypoints = new[] { go.transform };
        return patrol;
    }

    static Bat_Health Bat()
    {
        GameObject bat = Body("Bat");
        bat.AddComponent<Animator>();
        Bat_Health health = bat.AddComponent<Bat_Health>();
        health.batPatrol = Patrolling<Bat_Patrol>(bat);
        health.healthBarBat = bat.AddComponent<HealthBar_Bat>();
        health.healthBarBat.slider = new GameObject("Bar").AddComponent<Slider>();
        // The slider starts full at two, the value the sword test halves.
        health.healthBarBat.slider.maxValue = 2f;
        health.healthBarBat.slider.value = 2f;
        // One frame lets the components start before the test sends any hits.
        World.Frame();
        return health;
    }

    [Fact]
    public void BossZonesAndHitboxesPunchThePlayerAndHandOver()
    {
        GameObject player = Body("Player", "Player");
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.maxHealth = 20;
        player.AddComponent<PlayerMovement>();
        GameObject boss = new GameObject("Boss");
        Animator animator = boss.AddComponent<Animator>();
        Boss1_Movements moves = boss.AddComponent<Boss1_Movements>();
        // The zones and hitboxes sit under the boss object, as they do in the scene.
        GameObject zone1 = Body("Zone1", parent: boss), zone2 = Body("Zone2", parent: boss);
        GameObject hit1 = Body("Hit1", parent: boss), hit2 = Body("Hit2", parent: boss);
        zone1.AddComponent<Zone1>();
        zone2.AddComponent<Zone2>();
        hit1.AddComponent<Attack_Boss_1>();
        hit2.AddComponent<Attack_Boss_2>();
        moves.attack1Hitbox = hit1.GetComponent<Collider2D>();
        moves.attack2Hitbox = hit2.GetComponent<Collider2D>();
        World.Frame();

        World.TriggerEnter(zone1, player);
        // Entering zone 1 arms only the first hitbox.
        Assert.True(moves.attack1Hitbox.enabled);
        Assert.False(moves.attack2Hitbox.enabled);
        World.TriggerEnter(hit1, player);
        Assert.True(animator.GetBool("Attack1"));
        Assert.Equal(-8f, body.linearVelocity.x);
        // The first attack knocks the player back to an x velocity of -8 and takes 10 of its 20
        // health without killing it.
        Assert.Equal(10, health.currentHealth);
        Assert.False(player.GetComponent<Animator>().GetBool("Die"));

        World.TriggerExit(hit1, player);
        Assert.False(animator.GetBool("Attack1"));
        Assert.False(moves.attack1Hitbox.enabled);
        // Leaving hitbox 1 clears Attack1 and hands over to the second attack: hitbox 1 turns off
        // and hitbox 2 turns on.
        Assert.True(moves.attack2Hitbox.enabled);
        World.TriggerEnter(hit1, player);
        World.TriggerEnter(hit2, player);
        Assert.True(animator.GetBool("Attack2"));
        Assert.Equal(0f, body.linearVelocity.x);
        Assert.Equal(0, health.currentHealth);
        // After the second hitbox, the player has 0 health, Die is set and its x velocity is 0.
        Assert.True(player.GetComponent<Animator>().GetBool("Die"));

        World.TriggerExit(hit2, player);
        Assert.False(animator.GetBool("Attack2"));
        Assert.True(moves.attack1Hitbox.enabled);
        World.TriggerEnter(zone2, player);
        // Leaving hitbox 2 re-arms hitbox 1, and entering zone 2 arms hitbox 2 again.
        Assert.True(moves.attack2Hitbox.enabled);
    }

    [Fact]
    public void MushroomAttackEndsWhenThePlayerLeaves()
    {
        GameObject player = Body("Player", "Player");
        GameObject mushroom = new GameObject("Mushroom");
        Animator animator = mushroom.AddComponent<Animator>();
        mushroom.AddComponent<Mush_Ennemi_Movements>();
        GameObject hit1 = Body("Hit1", parent: mushroom), hit2 = Body("Hit2", parent: mushroom);
        GameObject zone1 = Body("Zone1", parent: mushroom), zone2 = Body("Zone2", parent: mushroom);
        hit1.AddComponent<Attack_Mush_1>();
        hit2.AddComponent<Attack_Mush_2>();
        zone1.AddComponent<Zone_Mush1>();
        zone2.AddComponent<Zone_Mush2>();
        World.Frame();

        foreach (GameObject hit in new[] { hit1, hit2 })
        {
            // Attack1 is forced on before each round, so the later check shows the exit clearing
            // it for either hitbox.
            animator.SetBool("Attack1", true);
            World.TriggerEnter(zone1, player);
            World.TriggerEnter(zone2, player);
            World.TriggerEnter(hit, player);
            Assert.True(animator.GetBool("Attack1"));
            World.TriggerExit(hit, player);
            Assert.False(animator.GetBool("Attack1"));
        }
    }

    [Fact]
    public void SwordHalvesTheBatAndASecondHitKillsIt()
    {
        Bat_Health bat = Bat();
        GameObject sword = Body("Sword", "SwordRayon");
        World.TriggerEnter(bat.gameObject, sword);
        // The sword halves the bat, so 2 becomes 1 on both health and slider, and the bat is not
        // dead yet.
        Assert.Equal(1, bat.currentHealth);
        Assert.Equal(1f, bat.healthBarBat.slider.value);
        Assert.False(bat.animator.GetBool("Die"));

        World.TriggerEnter(bat.gameObject, sword);
        Assert.True(bat.animator.GetBool("Die"));
        // The second hit kills the bat and stops its patrol, and the object is destroyed between
        // 0.6 and 0.8 s later.
        Assert.False(bat.batPatrol.enabled);
        World.Play(0.6f);
        Assert.False(bat == null);
        World.Play(0.2f);
        Assert.True(bat == null);
    }

    [Fact]
    public void OneZoneHitKillsTheBat()
    {
        foreach (string zone in new[] { "Z1", "Z2" })
        {
            Bat_Health bat = Bat();
            // A hit from either zone tag takes both points at once, from 2 to 0.
            World.TriggerEnter(bat.gameObject, Body("Zone", zone));
            Assert.Equal(0, bat.currentHealth);
            Assert.True(bat.animator.GetBool("Die"));
        }
    }

    [Fact]
    public void BoarDiesOnceAndOnlyFromWeapons()
    {
        GameObject boar = Body("Boar");
        Animator animator = boar.AddComponent<Animator>();
        DieSanglier death = boar.AddComponent<DieSanglier>();
        death.sanglierPatrol = Patrolling<SanglierPatrol>(boar);
        World.Frame();
        World.TriggerEnter(boar, Body("Player", "Player"));
        // Touching the player is not a weapon hit, so Hit stays false.
        Assert.False(animator.GetBool("Hit"));

        string log = Printed(() =>
        {
            World.TriggerEnter(boar, Body("Zone", "Z1"));
            World.Play(0.3f);
            World.TriggerEnter(boar, Body("Sword", "SwordRayon"));
        });
        // A Z1 hit followed by a sword hit 0.3 s later logs the hit only once.
        Assert.Single(Regex.Matches(log, "Hit animation triggered"));
        Assert.True(animator.GetBool("Hit"));
        Assert.False(death.sanglierPatrol.enabled);
        World.Play(0.2f);
        Assert.False(boar == null);
        World.Play(0.2f);
        // The boar is still there 0.5 s after the first hit and is gone by 0.7 s.
        Assert.True(boar == null);
    }

    [Fact]
    public void PatrolVisitsItsWaypointsInTurnUntilStopped()
    {
        GameObject bat = new GameObject("Bat");
        Bat_Patrol patrol = Patrolling<Bat_Patrol>(bat);
        patrol.speed = 5f;
        // Three corners of a unit square, walked at speed 5.
        patrol.waypoints = new[] { Point(1f, 0f), Point(1f, 1f), Point(0f, 1f) };
        List<int> visits = new List<int>();
        for (int frame = 0; frame < 60; frame++)
        {
            World.Frame();
            int near = System.Array.FindIndex(patrol.waypoints, w => Vector3.Distance(w.position, bat.transform.position) < 0.3f);
            // Records the index of any waypoint within 0.3 units and skips repeats, so the list
            // reads as the order of arrivals.
            if (near >= 0 && (visits.Count == 0 || visits[^1] != near)) visits.Add(near);
        }
        // The sequence 0, 1, 2, 0 shows the patrol wrapping from the last waypoint back to the
        // first.
        Assert.Equal(new[] { 0, 1, 2, 0 }, visits.Take(4));

        patrol.SetActiveFalse();
        Vector3 stopped = bat.transform.position;
        World.Play(1f);
        // After SetActiveFalse the position does not change over a full second.
        Assert.Equal(stopped, bat.transform.position);
    }

    [Fact]
    public void CamerasEaseTowardTheirTargetPlusOffset()
    {
        GameObject boss = new GameObject("Boss"), player = new GameObject("Player");
        boss.transform.position = new Vector3(10f, 0f, 0f);
        player.transform.position = new Vector3(0f, 5f, 0f);
        FixedCamera bossView = new GameObject("BossCamera").AddComponent<FixedCamera>();
        bossView.boss = boss;
        bossView.timeOffset = 0.5f;
        bossView.posOffset = new Vector3(0f, 0f, -10f);
        CameraFolllow playerView = new GameObject("PlayerCamera").AddComponent<CameraFolllow>();
        playerView.player = player;
        playerView.timeOffset = 0.5f;
        playerView.posOffset = new Vector3(0f, 0f, -10f);

        World.Play(0.1f);
        // After 0.1 s each camera is only part way to its target: the boss camera's x is between 1
        // and 9, and the player camera's y is between 0.5 and 4.5.
        Assert.InRange(bossView.transform.position.x, 1f, 9f);
        Assert.InRange(playerView.transform.position.y, 0.5f, 4.5f);
        World.Play(3f);
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, -10f), bossView.transform.position) < 0.01f);
        // By 3.1 s both cameras have settled within 0.01 of their target plus the (0, 0, -10)
        // offset.
        Assert.True(Vector3.Distance(new Vector3(0f, 5f, -10f), playerView.transform.position) < 0.01f);
    }

    [Fact]
    public void SwordColliderIsOnOnlyBetweenDebutAndFin()
    {
        GameObject sword = new GameObject("Sword") { tag = "SwordRayon" };
        CircleCollider2D collider = sword.AddComponent<CircleCollider2D>();
        collider.offset = new Vector2(0f, 0.5f);
        SwordUse use = sword.AddComponent<SwordUse>();
        // The collider is already off right after SwordUse is added.
        Assert.False(collider.enabled);

        use.Debut();
        Assert.True(collider.enabled);
        use.Right();
        // Right and Left set the x offset to plus or minus 0.2 and keep y at 0.5.
        Assert.Equal(new Vector2(0.2f, 0.5f), collider.offset);
        use.Left();
        Assert.Equal(new Vector2(-0.2f, 0.5f), collider.offset);
        use.Fin();
        Assert.False(collider.enabled);
    }
}
