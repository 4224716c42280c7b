/*
 * Exercises UI and gameplay components in a simulated scene: each test builds GameObjects,
 * attaches the component under test and wires its fields. It then drives frames, timed play, key
 * or mouse input, or trigger and collision events through World, and asserts on the resulting
 * state. Saved progress moves through PlayerPrefs keys, so a test sets a key before the frame in
 * which the component should react. Tests that check sounds create an AudioManager first, then
 * look up the scene's AudioSource to see which clip was opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    [Fact]
    public void CoinBarAndMilestonesFollowTheSavedCoins()
    {
        Slider bar = new GameObject("CoinBar").AddComponent<Slider>();
        // The bar's own CoinBarMeca is pointed back at the Slider it sits on; the first frame is
        // then expected to set maxValue to 600.
        bar.gameObject.AddComponent<CoinBarMeca>().coinSlider = bar;
        CoinCount count = new GameObject("Coins").AddComponent<CoinCount>();
        count.coinText = Label();
        count.palier100Text = Label();
        count.palier250Text = Label();
        count.palier500Text = Label();
        count.palier500Button = new GameObject("Palier500").AddComponent<Button>();
        World.Frame();
        Assert.Equal(600f, bar.maxValue);
        Assert.Equal("0", count.coinText.text);

        // At 300 coins the 100 and 250 labels turn green but the 500 label stays white and its
        // button stays locked.
        PlayerPrefs.SetInt("Coins", 300);
        World.Frame();
        Assert.Equal(300f, bar.value);
        Assert.Equal("300", count.coinText.text);
        Assert.Equal(Color.green, count.palier100Text.color);
        Assert.Equal(Color.green, count.palier250Text.color);
        Assert.Equal(Color.white, count.palier500Text.color);
        Assert.False(count.palier500Button.interactable);

        // 700 is above the 600 maximum, so the bar value is expected to clamp to 600 while the 500
        // tier unlocks.
        PlayerPrefs.SetInt("Coins", 700);
        World.Frame();
        Assert.Equal(600f, bar.value);
        Assert.Equal(Color.green, count.palier500Text.color);
        Assert.True(count.palier500Button.interactable);

        // A negative count clamps the bar to 0. The two Activate calls are expected to store 1
        // under their reward keys whatever the coin count, and every state colour of the 500
        // button turns green.
        PlayerPrefs.SetInt("Coins", -5);
        count.ActivatePalier350();
        count.ActivatePalier500();
        World.Frame();
        Assert.Equal(0f, bar.value);
        Assert.Equal(1, PlayerPrefs.GetInt("ArmeBonusRecue"));
        Assert.Equal(1, PlayerPrefs.GetInt("Arme500Recue"));
        ColorBlock colors = count.palier500Button.colors;
        Assert.All(new[] { colors.normalColor, colors.highlightedColor, colors.pressedColor, colors.selectedColor, colors.disabledColor }, c => Assert.Equal(Color.green, c));
    }

    [Fact]
    public void TutorialBoxShowsOnEntryUntilTheFlameIsUnlocked()
    {
        GameObject area = Body("Tuto"), player = Body("Player", "Player");
        BoxTUTO tuto = area.AddComponent<BoxTUTO>();
        tuto.tutoBox = new GameObject("Box");
        World.Frame();
        Assert.False(tuto.tutoBox.activeSelf);

        // Entering the trigger area shows the box at once, with no frame needed.
        World.TriggerEnter(area, player);
        Assert.True(tuto.tutoBox.activeSelf);
        // Mouse button 1 hides the box, but only once a frame has run after the press.
        World.PressMouse(1);
        World.Frame();
        Assert.False(tuto.tutoBox.activeSelf);

        // Once FlameUnlocked is 1, entering the area no longer shows the box.
        PlayerPrefs.SetInt("FlameUnlocked", 1);
        World.TriggerEnter(area, player);
        Assert.False(tuto.tutoBox.activeSelf);
    }

    [Fact]
    public void ClosingTheTabKeepsTheInfosClosedAndResumesTime()
    {
        GameObject settings = new GameObject("Settings"), infos = new GameObject("Infos");
        infos.SetActive(false);
        ButtonCloseInfos close = new GameObject("Close").AddComponent<ButtonCloseInfos>();
        close.settingsWindow = settings;
        close.infosWindow = infos;
        // The paused time scale and the closed infos window set the starting state. The first
        // frame is expected to open infos.
        Time.timeScale = 0f;
        World.Frame();
        Assert.True(infos.activeSelf);

        close.CloseTab();
        Assert.False(settings.activeSelf);
        Assert.False(infos.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // This later frame checks that infos is not reopened after CloseTab.
        World.Frame();
        Assert.False(infos.activeSelf);
    }

    [Fact]
    public void DoorClosesBehindThePlayerOnce()
    {
        GameObject trigger = Body("DoorTrigger");
        DoorManager doors = new GameObject("Doors").AddComponent<DoorManager>();
        doors.door = new GameObject("Door");
        doors.door.SetActive(false);
        trigger.AddComponent<DoorClose>().doorManager = doors;

        // Entering the trigger activates the door right away.
        World.TriggerEnter(trigger, Body("Player", "Player"));
        Assert.True(doors.door.activeSelf);
        // The destroyed trigger compares equal to null through UnityEngine.Object's overloaded
        // equality, but only after the frame has run.
        World.Frame();
        Assert.True(trigger == null);
    }

    [Fact]
    public void FinalDialogueOpensOnEachEntryAndClosesOnLeaving()
    {
        DialogueManager dialogues = new GameObject("Dialogues").AddComponent<DialogueManager>();
        dialogues.dialogueBox = new GameObject("Box");
        dialogues.nameText = Label();
        dialogues.dialogueText = Label();
        GameObject speaker = Body("Wizard"), player = Body("Player", "Player");
        speaker.AddComponent<FinalDialogueTrigger>().dialogue = new Dialogue { name = "Merlin", sentences = new[] { "Bravo.", "Adieu." } };

        World.TriggerEnter(speaker, player);
        Assert.True(dialogues.dialogueBox.activeSelf);
        Assert.Equal("Merlin", dialogues.nameText.text);
        // The two sentences are joined with a newline into one text.
        Assert.Equal("Bravo.\nAdieu.", dialogues.dialogueText.text);
        World.TriggerExit(speaker, player);
        Assert.False(dialogues.dialogueBox.activeSelf);
        // Re-entering reopens the box, so the dialogue is not limited to the first entry.
        World.TriggerEnter(speaker, player);
        Assert.True(dialogues.dialogueBox.activeSelf);
    }

    [Fact]
    public void IrisDrivesItsMaterialAndClosesWithAPause()
    {
        GameObject mask = new GameObject("Iris");
        Image image = mask.AddComponent<Image>();
        IrisMaskController iris = mask.AddComponent<IrisMaskController>();
        World.Frame();
        Material material = image.material;
        Assert.Equal(0.6f, material.GetFloat(Shader.PropertyToID("_Radius")));
        Assert.Equal(0.02f, material.GetFloat(Shader.PropertyToID("_Softness")));
        Assert.Equal(Color.black, material.GetColor(Shader.PropertyToID("_Color")));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0f, 0f), material.GetVector(Shader.PropertyToID("_Center")));
        // 1920 / 1080 is about 1.778, the aspect expected on the material.
        Assert.Equal(1920f / 1080f, material.GetFloat(Shader.PropertyToID("_Aspect")));

        iris.CloseIris();
        // After closing starts, the radius reaches 0.2 and holds there through the next step,
        // which is the pause. It then reaches 0 and is written to _Radius.
        World.Play(0.7f);
        Assert.Equal(0.2f, iris.radius);
        World.Play(0.8f);
        Assert.Equal(0.2f, iris.radius);
        World.Play(1f);
        Assert.Equal(0f, iris.radius);
        Assert.Equal(0f, material.GetFloat(Shader.PropertyToID("_Radius")));

        iris.CloseIris();
        World.Play(0.3f);
        // Opening part way through a close is expected to win, and the radius ends at 1.2.
        iris.OpenIris();
        World.Play(2.5f);
        Assert.Equal(1.2f, iris.radius);
    }

    [Fact]
    public void EachRPressFlipsTheQuestPanel()
    {
        Quetes quests = new GameObject("Quests").AddComponent<Quetes>();
        quests.quete = new GameObject("Panel");
        // The panel starts active. One R press hides it, and a frame without a press leaves it
        // hidden, so it flips once per press and not once per frame.
        World.PressKey(KeyCode.R);
        World.Frame();
        Assert.False(quests.quete.activeSelf);
        World.Frame();
        Assert.False(quests.quete.activeSelf);
        World.PressKey(KeyCode.R);
        World.Frame();
        Assert.True(quests.quete.activeSelf);
    }

    [Fact]
    public void BoxesAndWagonsBreakOnlyOnThePlayer()
    {
        GameObject box = Body("Box"), wagon = Body("Wagon"), rock = Body("Rock"), player = Body("Player", "Player");
        box.AddComponent<TranformBox_Destroy>();
        wagon.AddComponent<Wagon_Mecanic>();
        // Hitting the rock leaves both objects in place; only contact with the player destroys
        // them.
        World.Collide(box, rock);
        World.Collide(wagon, rock);
        World.Frame();
        Assert.False(box == null);
        Assert.False(wagon == null);

        World.Collide(box, player);
        World.Collide(wagon, player);
        World.Frame();
        Assert.True(box == null);
        Assert.True(wagon == null);
    }

    [Fact]
    public void NewGameWindowOpensAndClosesWithItsSound()
    {
        new GameObject("Audio").AddComponent<AudioManager>();
        ValidNewParty party = new GameObject("NewGame").AddComponent<ValidNewParty>();
        party.fenetre = new GameObject("Window");
        party.validSound = new AudioClip("valid", 0.5f);
        // The window is expected to be hidden after the first frame.
        World.Frame();
        Assert.False(party.fenetre.activeSelf);

        party.OpenWindow();
        Assert.True(party.fenetre.activeSelf);
        party.CloseWindow();
        Assert.False(party.fenetre.activeSelf);
        // Closing the window, not opening it, is what leaves the AudioSource playing validSound.
        AudioSource sound = Object.FindAnyObjectByType<AudioSource>();
        Assert.Same(party.validSound, sound.clip);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void MechanicWindowsStartHiddenAndOpenWithTheirSound()
    {
        new GameObject("Audio").AddComponent<AudioManager>();
        Window_Balai_Mecanic broom = new GameObject("Broom").AddComponent<Window_Balai_Mecanic>();
        broom.soundOpen = new AudioClip("broom", 0.5f);
        Window_Fire_Mecanic fire = new GameObject("Fire").AddComponent<Window_Fire_Mecanic>();
        fire.openSound = new AudioClip("fire", 0.5f);
        World.Frame();
        Assert.False(broom.gameObject.activeSelf);
        Assert.False(fire.gameObject.activeSelf);

        broom.Open();
        Assert.True(broom.gameObject.activeSelf);
        Assert.Same(broom.soundOpen, Object.FindAnyObjectByType<AudioSource>().clip);
        // The test plays 0.6 seconds, longer than the 0.5 second broom clip, before opening fire.
        // The AudioSource found next is then expected to hold fire's clip.
        World.Play(0.6f);
        fire.Open();
        Assert.True(fire.gameObject.activeSelf);
        Assert.Same(fire.openSound, Object.FindAnyObjectByType<AudioSource>().clip);
    }
}
