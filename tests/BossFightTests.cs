/*
 * Exercises the boss encounter: the arena trigger, the boss's health and bar, the final boss's
 * magic projectiles and the bar's colouring. Helpers build a projectile prefab, a bar with a
 * red-to-green gradient, and a player whose layer decides whether projectiles may hurt it. Tests
 * send messages through World.TriggerEnter and advance time with World.Play. They then read
 * component state, the mixer level and the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossFightTests : SceneTest
{
    static GameObject ProjectilePrefab()
    {
        GameObject prefab = World.Prefab("Magic");
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>();
        // Only bit 3 is set in the hit mask, so it matches the player's default layer of 3 and no
        // other layer.
        prefab.AddComponent<MagicProjectile>().hitLayers = 1 << 3;
        return prefab;
    }

    static BossBar Bar()
    {
        GameObject go = new GameObject("BossBar");
        BossBar bar = go.AddComponent<BossBar>();
        bar.slider = go.AddComponent<Slider>();
        bar.fill = go.AddComponent<Image>();
        // The gradient is red at 0 and green at 1, so a full bar reads green and a partial bar
        // reads the gradient at health over max.
        bar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f, 1f), 0f), new GradientColorKey(Color.green, 1f) } };
        return bar;
    }

    static PlayerHealth Player(int layer = 3)
    {
        GameObject player = Body("Player", "Player");
        player.layer = layer;
        player.AddComponent<Animator>();
        return player.AddComponent<PlayerHealth>();
    }

    [Fact]
    public void EnteringTheArenaStartsTheFightAndStopFightEndsIt()
    {
        AudioManager music = Music(60f, 60f);
        GameObject player = Player().gameObject;
        GameObject boss = new GameObject("Boss");
        FinalBoss caster = boss.AddComponent<FinalBoss>();
        caster.player = player;
        caster.magicProjectilePrefab = ProjectilePrefab();
        GameObject camera = new GameObject("Camera");
        FixedCamera bossView = camera.AddComponent<FixedCamera>();
        bossView.boss = boss;
        // The boss camera starts off, and the arena trigger switches from the follow camera to it.
        bossView.enabled = false;
        CameraFolllow follow = camera.AddComponent<CameraFolllow>();
        follow.player = player;
        follow.fixedCamera = bossView;
        GameObject arena = Body("Arena");
        DeclenchFight fight = arena.AddComponent<DeclenchFight>();
        fight.cameraFollowObject = follow;
        fight.bossIA = caster;
        fight.Door = new GameObject("Door");
        fight.BossBar = new GameObject("BossBar");
        fight.CellulGround = new GameObject("CellulGround");
        // Before the player arrives, the door and bar are expected to be hidden and the boss
        // caster disabled.
        World.Play(1.2f);
        Assert.False(caster.enabled);
        Assert.False(fight.Door.activeSelf);
        Assert.False(fight.BossBar.activeSelf);

        World.TriggerEnter(arena, player);
        // Entering the arena switches the music to the second clip.
        Assert.Same(music.audioClips[1], music.audioSource.clip);
        Assert.True(fight.Door.activeSelf);
        Assert.True(bossView.enabled);
        Assert.False(follow.enabled);
        Assert.True(fight.BossBar.activeSelf);
        Assert.True(caster.enabled);
        // The arena's own trigger collider is off afterwards, so leaving and re-entering the arena
        // does not start the fight a second time.
        Assert.False(arena.GetComponent<BoxCollider2D>().enabled);

        fight.StopFight();
        Assert.False(fight.BossBar.activeSelf);
        Assert.True(follow.enabled);
        Assert.False(bossView.enabled);
        // CellulGround shows 0.9 s after StopFight and is hidden again by 3.5 s, when the music is
        // mid fade; by 7.1 s the level has reached -80.
        World.Play(0.9f);
        Assert.True(fight.CellulGround.activeSelf);
        World.Play(2.6f);
        Assert.False(fight.CellulGround.activeSelf);
        Assert.InRange(Level(music.audioMixer), -79f, -6f);
        World.Play(3.6f);
        Assert.Equal(-80f, Level(music.audioMixer));

        fight.GOTOCREDITS();
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossLosesHealthOutsideItsInvincibilityAndDies()
    {
        Music(60f);
        GameObject sword = Body("Sword", "SwordRayon"), zone1 = Body("Zone1", "Z1");
        GameObject boss = Body("Boss");
        Animator animator = boss.AddComponent<Animator>();
        BossHealth health = boss.AddComponent<BossHealth>();
        health.maxHealth = 5;
        health.BossBar = Bar();
        health.declenchFight = new GameObject("Arena").AddComponent<DeclenchFight>();
        health.declenchFight.BossBar = health.BossBar.gameObject;
        World.Frame();
        Assert.Equal(5f, health.BossBar.slider.maxValue);
        Assert.Equal(5f, health.BossBar.slider.value);

        World.TriggerEnter(boss, sword);
        // A sword hit takes one point, so 5 becomes 4 on both the health and the slider.
        Assert.Equal(4, health.currentHealth);
        Assert.Equal(4f, health.BossBar.slider.value);
        World.Play(1.5f);
        // 1.5 s after the sword hit the boss is still invincible and the Z1 hit is ignored; at 2.1
        // s the same hit lands for two points, taking 4 to 2.
        World.TriggerEnter(boss, zone1);
        Assert.Equal(4, health.currentHealth);
        World.Play(0.6f);
        World.TriggerEnter(boss, zone1);
        Assert.Equal(2, health.currentHealth);
        World.Play(2.1f);
        World.TriggerEnter(boss, Body("Zone2", "Z2"));
        // Z2 takes the last two points; death sets Dead and hides the bar, and the object is
        // destroyed between 0.6 and 0.8 s later.
        Assert.Equal(0, health.currentHealth);
        Assert.True(animator.GetBool("Dead"));
        Assert.False(health.BossBar.gameObject.activeSelf);
        World.Play(0.6f);
        Assert.False(boss == null);
        World.Play(0.2f);
        Assert.True(boss == null);
    }

    [Fact]
    public void FinalBossCastsProjectilesThatHurtThePlayer()
    {
        PlayerHealth player = Player();
        player.transform.position = new Vector3(10f, 0f, 0f);
        FinalBoss caster = new GameObject("Boss") { tag = "FinalBoss" }.AddComponent<FinalBoss>();
        caster.player = player.gameObject;
        caster.magicProjectilePrefab = ProjectilePrefab();
        World.Frame();
        MagicProjectile magic = Object.FindAnyObjectByType<MagicProjectile>();
        // With the player at x 10 and the boss at the origin, the projectile flies straight at the
        // player at speed 7.
        Assert.Equal(new Vector2(7f, 0f), magic.GetComponent<Rigidbody2D>().linearVelocity);
        World.Play(0.5f);
        // After 0.5 s it has covered about 7 × 0.5 = 3.5 units, plus up to a frame's travel.
        Assert.InRange(magic.transform.position.x, 3.5f, 3.8f);

        World.TriggerEnter(magic.gameObject, player.gameObject);
        // One projectile hit takes 12 from the player's 100, and the projectile is gone within
        // 0.04 s.
        Assert.Equal(88, player.currentHealth);
        World.Play(0.04f);
        Assert.True(magic == null);
        Assert.Null(Object.FindAnyObjectByType<MagicProjectile>());
        World.Play(1.6f);
        // Within a further 1.6 s the boss has cast another projectile.
        Assert.NotNull(Object.FindAnyObjectByType<MagicProjectile>());
    }

    [Fact]
    public void ProjectilesSpareOtherLayersAndTheOwnerAndExpire()
    {
        // Layer 0 is outside the mask 1 << 3, so wallHit must not damage the player, yet wallHit
        // is still destroyed on contact.
        PlayerHealth player = Player(layer: 0);
        GameObject owner = Body("Boss", "FinalBoss"), prefab = ProjectilePrefab();
        World.Frame();
        GameObject wallHit = Object.Instantiate(prefab, owner.transform.position, Quaternion.identity);
        GameObject ownerHit = Object.Instantiate(prefab, owner.transform.position, Quaternion.identity);
        ownerHit.GetComponent<MagicProjectile>().Initialize(new Vector2(1f, 0f));

        World.TriggerEnter(wallHit, player.gameObject);
        // A projectile touching its FinalBoss-tagged owner neither hurts the owner nor disappears.
        World.TriggerEnter(ownerHit, owner);
        World.Play(0.04f);
        Assert.Equal(100, player.currentHealth);
        Assert.True(wallHit == null);
        Assert.False(ownerHit == null);
        World.Play(3.4f);
        Assert.False(ownerHit == null);
        World.Play(0.1f);
        // Left alone, ownerHit is still alive at 3.44 s of test time and is gone by 3.54 s.
        Assert.True(ownerHit == null);
    }

    [Fact]
    public void BossBarFillsAndColoursByHealth()
    {
        BossBar bar = Bar();
        bar.SetMaxHealth(10);
        Assert.Equal(10f, bar.slider.value);
        Assert.Equal(Color.green, bar.fill.color);
        bar.SetHealth(3);
        Assert.Equal(3f, bar.slider.value);
        // Health 3 of 10 gives the fill colour of the gradient at 0.3.
        Assert.Equal(bar.gradient.Evaluate(0.3f), bar.fill.color);
    }
}
