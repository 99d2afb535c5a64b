/*
 * Drives the game's scripts through the host under xUnit and checks which maps each input mode
 * leaves on, the weapon menu and unlocks, the control hint, damage, the death screen, scene loads
 * and the lapse-time helpers. xUnit makes a new instance for each test, so the constructor resets
 * the static state the tests share: scene objects, prefs, time scale and input. The helpers build
 * the player, menu and hint the way the scripts expect them: fields filled while the object is
 * off, then switched on so the wake-up code sees them.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.InputSystem;
using Assets.Scripts.InputSystem;
using Assets.Scripts.Weapon;
using Assets.SPRITES.character.SCRIPTS;
using Assets.Static;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the scripts do, then the rules they rest on; each starts from a clean state.
/// </summary>
public class ScriptTests
{
    /// <summary>
    /// Unload with no argument also removes objects kept on load, such as an earlier test's loader;
    /// Restart then Disable leave a new input instance with every map off, which the Disable row of
    /// the first theory expects.
    /// </summary>
    public ScriptTests()
    {
        Host.Unload();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        PlayerInputManager.Restart();
        PlayerInputManager.Disable();
    }

    private static GameObject Off(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Finds a public static PlayerInputManager method by name so theory rows can name modes as
    /// strings; a misspelt name gives null from GetMethod and the Invoke call throws.
    /// </summary>
    private static void Call(string method)
    {
        typeof(PlayerInputManager).GetMethod(method).Invoke(null, null);
    }

    /// <summary>
    /// Both sides are sorted, so the order of names in the string does not matter; an empty string
    /// splits into nothing and means every map is off.
    /// </summary>
    private static void AssertOn(string maps)
    {
        Assert.Equal(maps.Split(' ', StringSplitOptions.RemoveEmptyEntries).OrderBy(m => m),
            PlayerInputManager.PlayerInput.Maps.Where(m => m.enabled).Select(m => m.name).OrderBy(m => m));
    }

    /// <summary>
    /// The tagged player comes first and the menu's buttons start off, so any button that is on
    /// afterwards was switched on by the menu when it woke.
    /// </summary>
    private static WeapMenu Menu()
    {
        new GameObject("Player") { tag = "Player" }.AddComponent<Ch_Shooting>();
        var menuObject = Off("WeapMenu");
        var menu = menuObject.AddComponent<WeapMenu>();
        menu.WeaponMenu = Off("Panel");
        menu.butak = Off("AK");
        menu.butglock = Off("Glock");
        menu.butsnipe = Off("Snipe");
        menu.butbazooka = Off("Bazooka");
        menu.butuzi = Off("UZI");
        menuObject.SetActive(true);
        return menu;
    }

    /// <summary>
    /// Every row starts from PlayerLevel so the modes that keep the last level start from a known
    /// one; CloseMenu is then checked both straight away and after an OpenMenu, and must leave the
    /// row's maps each time, e.g. General, Note and Console for OpenNote.
    /// </summary>
    [Theory]
    [InlineData("GeneralLevel", "General")]
    [InlineData("OpenLoad", "Load")]
    [InlineData("OpenDialog", "General DialogCutscene Console")]
    [InlineData("OpenWeapMenu", "WeapMenu Console")]
    [InlineData("OpenNote", "General Note Console")]
    [InlineData("OpenDomofon", "General Domofon Console")]
    [InlineData("MiniGameLevel", "General MiniGame Console")]
    [InlineData("PlayerLevel", "General Player Console")]
    [InlineData("CarLevel", "General Car Console")]
    [InlineData("OpenMenu", "Menu Console")]
    [InlineData("Disable", "")]
    public void EachModeLeavesItsMapsOnAndCloseMenuGoesBackToIt(string mode, string maps)
    {
        PlayerInputManager.PlayerLevel();
        Call(mode);
        AssertOn(maps);
        // After OpenMenu, CloseMenu would go back to the PlayerLevel maps set first rather than
        // this row's, so the row ends here.
        if (mode == "OpenMenu")
            return;
        PlayerInputManager.CloseMenu();
        AssertOn(maps);
        if (mode == "OpenLoad")
            return; // the load keeps the mode that was on before it
        PlayerInputManager.OpenMenu();
        PlayerInputManager.CloseMenu();
        AssertOn(maps);
    }

    [Theory]
    [InlineData("OpenNote", "CloseNote")]
    [InlineData("OpenDialog", "CloseDialog")]
    [InlineData("OpenDomofon", "CloseDomofon")]
    [InlineData("OpenWeapMenu", "CloseWeapMenu")]
    public void ClosingGoesBackOnFootOrInTheCarWhicheverWasLast(string open, string close)
    {
        // Runs on foot first and then in the car, so the second pass shows whether closing follows
        // the last level rather than always the same one.
        foreach (var (level, maps) in new[] { ("PlayerLevel", "General Player Console"), ("CarLevel", "General Car Console") })
        {
            Call(level);
            Call(open);
            Call(close);
            AssertOn(maps);
        }
    }

    [Fact]
    public void RestartLeavesTheOldHandlersDead()
    {
        // The menu is built before Restart; the test expects neither the old action, with its map
        // off or switched on again, nor the new instance's action to open it.
        var menu = Menu();
        PlayerInputManager.PlayerLevel();
        var old = PlayerInputManager.PlayerInput;
        PlayerInputManager.Restart();
        Host.Perform(old.Player.OpenWeaponsMenu);
        old.Player.Enable();
        Host.Perform(old.Player.OpenWeaponsMenu);
        PlayerInputManager.PlayerLevel();
        Host.Perform(PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu);
        Assert.False(menu.WeaponMenu.activeSelf);
    }

    [Fact]
    public void WeaponMenuShowsUnlockedButtonsOpensOnFootAndCloses()
    {
        // AKUNLOCKED at 1 shows butak, but UZIUNLOCKED at 2 leaves butuzi hidden, although
        // IsUnlocked treats any value but zero as unlocked (see the IsUnlocked test).
        PlayerPrefs.SetInt("AKUNLOCKED", 1);
        PlayerPrefs.SetInt("UZIUNLOCKED", 2);
        var menu = Menu();
        Assert.Equal(new[] { true, false, false, false, false },
            new[] { menu.butak, menu.butglock, menu.butsnipe, menu.butbazooka, menu.butuzi }.Select(b => b.activeSelf));
        PlayerInputManager.PlayerLevel();
        Host.Perform(PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu);
        Assert.True(menu.WeaponMenu.activeSelf);
        // The open menu slows time to 0.01 rather than stopping it; Close must bring back 1 and
        // the Player maps.
        Assert.Equal(0.01f, Time.timeScale);
        AssertOn("WeapMenu Console");
        Host.Perform(PlayerInputManager.PlayerInput.WeapMenu.Close);
        Assert.False(menu.WeaponMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        AssertOn("General Player Console");
    }

    [Fact]
    public void WeaponButtonsChangeTheCharactersWeaponAndCloseTheMenu()
    {
        var menu = Menu();
        var shooting = GameObject.FindGameObjectWithTag("Player").GetComponent<Ch_Shooting>();
        Assert.Equal(States2.shotgun_shoot, shooting.CurrentWeapon.State);
        PlayerInputManager.PlayerLevel();
        Host.Perform(PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu);
        // Weap1 to Weap6 select indexes 0 to 5 of Ch_Shooting's array; Weap5, the bazooka, is
        // expected to report chill. The clicks follow one another without reopening, and only the
        // final panel and maps are checked.
        var clicks = new Action[] { menu.Weap1, menu.Weap2, menu.Weap3, menu.Weap4, menu.Weap5, menu.Weap6 };
        var states = clicks.Select(click => { click(); return shooting.CurrentWeapon.State; }).ToArray();
        Assert.Equal(new[] { States2.ak_shoot, States2.glock_shoot, States2.shotgun_shoot, States2.snipe_shoot, States2.chill, States2.uzi_shoot }, states);
        Assert.False(menu.WeaponMenu.activeSelf);
        AssertOn("General Player Console");
    }

    [Fact]
    public void UnlockShowsTheButtonTheNextTimeTheMenuWakes()
    {
        // The unlock comes after the first menu woke, so its button stays off; a second Menu
        // builds a new menu whose wake-up sees the key.
        var menu = Menu();
        new WeaponGlock().Unlock();
        Assert.False(menu.butglock.activeSelf);
        Assert.True(Menu().butglock.activeSelf);
    }

    [Fact]
    public void IsUnlockedCountsAnyKeyButZeroAndKeepsItsFirstAnswer()
    {
        // snipe is asked before the key exists and keeps false after SNIPEUNLOCKED is set to 2,
        // while a new instance answers true; the shotgun answers true with no key, read through
        // the Weapon type.
        var snipe = new WeaponSnipe();
        Assert.False(snipe.IsUnlocked);
        PlayerPrefs.SetInt("SNIPEUNLOCKED", 2);
        Assert.False(snipe.IsUnlocked);
        Assert.True(new WeaponSnipe().IsUnlocked);
        Assert.False(Menu().butsnipe.activeSelf);
        Assert.True(((Weapon)new WeaponShootgun()).IsUnlocked);
    }

    /// <summary>
    /// The hint object is off while the handler and child are added, so the handler wakes only when
    /// the caller switches it on, with the child already in place.
    /// </summary>
    private static GameObject Hint(out GameObject child, Sprite[] gamepad, Sprite[] keyboard)
    {
        var hint = Off("Hint");
        var handler = hint.AddComponent<InputDeviceChangeHandler>();
        handler.gamepadImage = gamepad;
        handler.keyboardImage = keyboard;
        child = new GameObject("Image");
        child.transform.SetParent(hint.transform);
        return hint;
    }

    /// <summary>
    /// Runs once with a SpriteRenderer and once with a UI Image on the child; the hint must fill
    /// whichever one is there.
    /// </summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HintShowsTheSchemesSpritesInTurn(bool spriteRenderer)
    {
        Sprite[] gamepad = { new Sprite(), new Sprite() }, keyboard = { new Sprite(), new Sprite() };
        var control = new GameObject("Control").AddComponent<PlayerInput>();
        control.SwitchCurrentControlScheme("Keyboard&Mouse");
        var hint = Hint(out var child, gamepad, keyboard);
        Func<Sprite> shown;
        if (spriteRenderer)
        {
            var renderer = child.AddComponent<SpriteRenderer>();
            shown = () => renderer.sprite;
        }
        else
        {
            var image = child.AddComponent<Image>();
            shown = () => image.sprite;
        }
        hint.SetActive(true);
        // A zero-length frame moves no game time, yet the first keyboard sprite must already show;
        // each 0.5 s frame then swaps to the other sprite and back.
        Host.Frame(0f);
        var first = shown();
        Assert.Contains(first, keyboard);
        Host.Frame(0.5f);
        Assert.Equal(keyboard.Single(s => s != first), shown());
        Host.Frame(0.5f);
        Assert.Same(first, shown());
        // A gamepad sprite must show at once, before any frame.
        control.SwitchCurrentControlScheme("Gamepad");
        Assert.Contains(shown(), gamepad);
        // Once the hint is off, the switch back to the keyboard must not reach it, so a gamepad
        // sprite stays.
        hint.SetActive(false);
        control.SwitchCurrentControlScheme("Keyboard&Mouse");
        Assert.Contains(shown(), gamepad);
    }

    [Fact]
    public void HintChildWithNeitherComponentShowsNothingAndNothingFails()
    {
        // Null sprites and a child with neither component: the test passes only if the two frames
        // run without an exception.
        Hint(out _, new Sprite[2], new Sprite[2]).SetActive(true);
        Host.Frame(0.5f);
        Host.Frame(0.5f);
    }

    [Fact]
    public void DeathSceneRestartsInputAndShowsTheScreen()
    {
        // The screen is the first child of the object tagged death and starts off;
        // ActivateDeathScene must show it, replace PlayerInput and leave every map of the new one
        // off.
        var screen = Off("Screen");
        screen.transform.SetParent(new GameObject("Death") { tag = "death" }.transform);
        PlayerInputManager.PlayerLevel();
        var old = PlayerInputManager.PlayerInput;
        GeneralFunctions.ActivateDeathScene();
        Assert.True(screen.activeSelf);
        Assert.NotSame(old, PlayerInputManager.PlayerInput);
        AssertOn("");
    }

    [Fact]
    public void DamageFromThePlayerReachesTakingDamageOnly()
    {
        // Health 2: the first hit leaves 1 and the target on, the hit on a collider with no
        // TakingDamage changes nothing, and the second hit brings 0 and switches the target off.
        var target = new GameObject("Target");
        target.AddComponent<TakingDamage>().health = 2;
        var collider = target.AddComponent<Collider2D>();
        GeneralFunctions.TakingDamageFromPlayer(collider);
        GeneralFunctions.TakingDamageFromPlayer(new GameObject("Wall").AddComponent<Collider2D>());
        Assert.True(target.activeSelf);
        GeneralFunctions.TakingDamageFromPlayer(collider);
        Assert.False(target.activeSelf);
    }

    /// <summary>
    /// Count is private and reached only by name through Invoke; Add never ends, adding step on
    /// every coroutine step.
    /// </summary>
    private class Counter : MonoBehaviour
    {
        public int count;

        private void Count()
        {
            count++;
        }

        /// <summary>
        /// Yields null each pass, so the host advances it once per frame.
        /// </summary>
        public IEnumerator Add(int step)
        {
            while (true)
            {
                count += step;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Calls come at 0 and at 0.06 s; count is 0 at 0.12 s and 1 at 0.24 s. So the second call
    /// dropped the first invoke, and its delay lies above 0.06 s and at most 0.18 s.
    /// </summary>
    [Fact]
    public void InvokeRemoveLapseTimeRestartsTheDelay()
    {
        var counter = new GameObject("Counter").AddComponent<Counter>();
        GeneralFunctions.InvokeRemoveLapseTime(counter, "Count");
        Host.Frame(0.06f);
        GeneralFunctions.InvokeRemoveLapseTime(counter, "Count");
        Host.Frame(0.06f);
        Assert.Equal(0, counter.count);
        Host.Frame(0.06f);
        Host.Frame(0.06f);
        Assert.Equal(1, counter.count);
    }

    /// <summary>
    /// Add(1) runs one step when started (count 1), Add(100) likewise (101), and the frame steps
    /// only Add(100), giving 201; had the first kept running the count would be 202.
    /// </summary>
    [Fact]
    public void CoroutineRemoveLapseTimeReplacesTheRunningCoroutine()
    {
        var counter = new GameObject("Counter").AddComponent<Counter>();
        Coroutine running = null;
        GeneralFunctions.CoroutineRemoveLapseTime(counter, ref running, counter.Add(1));
        GeneralFunctions.CoroutineRemoveLapseTime(counter, ref running, counter.Add(100));
        Host.Frame(0f);
        Assert.Equal(201, counter.count);
    }

    /// <summary>
    /// PlayerInput is replaced at once, but the scene name changes only on the next frame, when the
    /// host finishes the load.
    /// </summary>
    [Fact]
    public void LoadSceneMakesItActiveAndRestartsInput()
    {
        var old = PlayerInputManager.PlayerInput;
        GeneralFunctions.LoadScene("Level1");
        Assert.NotSame(old, PlayerInputManager.PlayerInput);
        Host.Frame(0f);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The loader is kept so its coroutine survives the unload when the new scene becomes active.
    /// </summary>
    [Fact]
    public void AsyncLoadHoldsTimeStoppedUntilItLetsTheSceneIn()
    {
        var panel = Off("Panel");
        var slider = new GameObject("Slider").AddComponent<Slider>();
        var loader = new GameObject("Loader").AddComponent<MonoBehaviour>();
        GameObject.DontDestroyOnLoad(loader.gameObject);
        var old = PlayerInputManager.PlayerInput;
        var load = loader.StartCoroutine(GeneralFunctions.AsyncLoad("Level2", panel, slider));
        AssertOn("Load");
        Assert.True(panel.activeSelf);
        // Time scale 0 stops game time, but the host's load progress moves on each frame
        // regardless, so the slider can still reach 0.9; ten frames bound the loop.
        for (var frame = 0; frame < 10 && slider.value < 0.9f; frame++)
        {
            Assert.Equal(0f, Time.timeScale);
            Assert.Same(old, PlayerInputManager.PlayerInput);
            Host.Frame(0.02f);
        }
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(old, PlayerInputManager.PlayerInput);
        Assert.NotEqual("Level2", SceneManager.GetActiveScene().name);
        // One more frame lets the scene in, switches its name and ends the coroutine.
        Host.Frame(0.02f);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(Host.Running(load));
    }
}
