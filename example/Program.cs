// Does the engine's part for one scene, on the stand-in for the Unity engine: builds the final
// boss arena as its scene holds it, then plays it frame by frame and prints what happens.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

void Say(string what) => Console.WriteLine($"[{Time.time,6:0.00} s] {what}");

GameObject Body(string name, string tag, float x)
{
    GameObject go = new GameObject(name) { tag = tag };
    go.AddComponent<BoxCollider2D>();
    go.transform.position = new Vector3(x, 0f, 0f);
    return go;
}

GameObject audio = new GameObject("AudioManager");
AudioManager music = audio.AddComponent<AudioManager>();
music.audioSource = audio.AddComponent<AudioSource>();
music.audioMixer = new AudioMixer();
music.audioMixer.SetFloat("Music", -10f);
music.soundEffectsMixer = new AudioMixerGroup();
music.audioClips = new[] { new AudioClip("Castle", 90f), new AudioClip("Final boss", 120f) };

GameObject player = Body("Player", "Player", 0f);
player.layer = 3;
Rigidbody2D body = player.AddComponent<Rigidbody2D>();
player.AddComponent<Animator>();
PlayerHealth playerHealth = player.AddComponent<PlayerHealth>();
player.AddComponent<PlayerMovement>();
GameObject sword = new GameObject("Sword") { tag = "SwordRayon" };
sword.transform.SetParent(player.transform);
sword.AddComponent<CircleCollider2D>();
SwordUse swordUse = sword.AddComponent<SwordUse>();

GameObject boss = Body("Boss", "FinalBoss", 12f);
Animator bossAnimator = boss.AddComponent<Animator>();
GameObject magicPrefab = World.Prefab("MagicProjectile");
magicPrefab.AddComponent<Rigidbody2D>();
magicPrefab.AddComponent<CircleCollider2D>();
magicPrefab.AddComponent<MagicProjectile>().hitLayers = 1 << player.layer;
FinalBoss caster = boss.AddComponent<FinalBoss>();
caster.player = player;
caster.magicProjectilePrefab = magicPrefab;
GameObject barObject = new GameObject("BossBar");
BossBar bar = barObject.AddComponent<BossBar>();
bar.slider = barObject.AddComponent<Slider>();
bar.fill = barObject.AddComponent<Image>();
bar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f, 1f), 0f), new GradientColorKey(Color.green, 1f) } };
BossHealth bossHealth = boss.AddComponent<BossHealth>();
bossHealth.maxHealth = 5;
bossHealth.BossBar = bar;

GameObject camera = new GameObject("Main Camera");
FixedCamera bossView = camera.AddComponent<FixedCamera>();
bossView.boss = boss;
bossView.timeOffset = 0.3f;
bossView.posOffset = new Vector3(-3f, 1f, -10f);
bossView.enabled = false;
CameraFolllow follow = camera.AddComponent<CameraFolllow>();
follow.player = player;
follow.fixedCamera = bossView;
follow.timeOffset = 0.2f;
follow.posOffset = new Vector3(0f, 1f, -10f);

GameObject arena = Body("DeclenchFight", "Untagged", 5f);
DeclenchFight fight = arena.AddComponent<DeclenchFight>();
fight.cameraFollowObject = follow;
fight.Door = new GameObject("Door");
fight.bossIA = caster;
fight.BossBar = barObject;
fight.CellulGround = new GameObject("CellulGround");
bossHealth.declenchFight = fight;

World.Frame();
Say($"Music plays \"{music.audioSource.clip.name}\"; door shown: {fight.Door.activeSelf}, boss bar shown: {barObject.activeSelf}, boss casting: {caster.enabled}");

body.linearVelocity = new Vector2(3f, 0f);
while (player.transform.position.x < arena.transform.position.x) World.Frame();
World.TriggerEnter(arena, player);
Say($"Player enters the arena at x = {player.transform.position.x:0.0}: music \"{music.audioSource.clip.name}\", door shown: {fight.Door.activeSelf}, camera on the boss: {bossView.enabled}, boss bar shown: {barObject.activeSelf} at {bar.slider.value}/{bar.slider.maxValue}, boss casting: {caster.enabled}");

MagicProjectile lastHit = null;
float nextSwing = 0f;
while (boss != null)
{
    World.Frame();
    if (body.linearVelocity.x > 0f && player.transform.position.x >= 10f)
    {
        body.linearVelocity = Vector2.zero;
        Say($"Player stops in front of the boss at x = {player.transform.position.x:0.0}; camera at x = {camera.transform.position.x:0.0}");
        nextSwing = Time.time;
    }
    MagicProjectile magic = UnityEngine.Object.FindAnyObjectByType<MagicProjectile>();
    if (magic != null && magic != lastHit && Vector3.Distance(magic.transform.position, player.transform.position) < 0.5f)
    {
        lastHit = magic;
        World.TriggerEnter(magic.gameObject, player);
        Say($"A magic projectile hits the player: health {playerHealth.currentHealth}/{playerHealth.maxHealth}");
    }
    if (body.linearVelocity.x == 0f && Time.time >= nextSwing && bossHealth.currentHealth > 0)
    {
        nextSwing = Time.time + 2.1f;
        swordUse.Debut();
        World.TriggerEnter(sword, boss);
        swordUse.Fin();
        Say($"The sword hits the boss: health {bossHealth.currentHealth}/{bossHealth.maxHealth}, bar at {bar.slider.value}");
        if (bossHealth.currentHealth <= 0)
        {
            Say($"The boss dies (Dead: {bossAnimator.GetBool("Dead")}); boss bar shown: {barObject.activeSelf}, camera back on the player: {follow.enabled}");
        }
    }
}
Say("The boss is gone");

while (fight.CellulGround.activeSelf) World.Frame();
Say("CellulGround removed; the music fades out");
while (music.audioMixer.GetFloat("Music", out float level) && level > -80f) World.Frame();
Say("The music is silent (-80 dB)");

fight.GOTOCREDITS();
Say($"Scene loaded: {SceneManager.GetActiveScene().name}");
