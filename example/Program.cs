// Example: does Unity's part for the game's scripts on the stand-in in stubs/ (builds what a
// scene would hold, delivers input, plays frames) and prints what the game's code did.
using System;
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

// Creates the object and switches it off at once, so behaviours added to it later do not wake
// until the scene turns the object on.
GameObject Off(string name)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}
// Reads PlayerInputManager.PlayerInput on every call, so after a restart it lists the new
// instance's maps that are on, in the order of Input.Maps.
string MapsOn() => $"[{string.Join(" ", PlayerInputManager.PlayerInput.Maps.Where(m => m.enabled).Select(m => m.name))}]";

// Unlocks go in before the scene is built because the tests expect the weapon menu to read unlocks
// when it wakes, not afterwards.
new WeaponAK().Unlock();
new WeaponUZI().Unlock();
// Fresh instances are asked because, per the tests, an instance keeps its first IsUnlocked answer.
Console.WriteLine($"Unlocked: AK {new WeaponAK().IsUnlocked}, UZI {new WeaponUZI().IsUnlocked}, Glock {new WeaponGlock().IsUnlocked}, shotgun {new WeaponShootgun().IsUnlocked}");

// Tagged Player, as the tests find the character by that tag; Ch_Shooting starts at index 2, so
// the printed state is the shotgun's.
var shooting = new GameObject("Player") { tag = "Player" }.AddComponent<Ch_Shooting>();
// The menu object stays off while its fields are filled, so its Awake and OnEnable run only when
// it is switched on below, with every button already set.
var menuObject = Off("WeapMenu");
var menu = menuObject.AddComponent<WeapMenu>();
menu.WeaponMenu = Off("WeaponMenu");
menu.butak = Off("AK");
menu.butglock = Off("Glock");
menu.butsnipe = Off("Snipe");
menu.butbazooka = Off("Bazooka");
menu.butuzi = Off("UZI");
menuObject.SetActive(true);
// The scheme is set before the hint exists; the tests expect a hint built afterwards to start on
// the keyboard sprites.
var control = new GameObject("PlayerInput").AddComponent<PlayerInput>();
control.SwitchCurrentControlScheme("Keyboard&Mouse");
var hintObject = Off("Hint");
var hint = hintObject.AddComponent<InputDeviceChangeHandler>();
hint.gamepadImage = new[] { new Sprite { name = "gamepad-0" }, new Sprite { name = "gamepad-1" } };
hint.keyboardImage = new[] { new Sprite { name = "keyboard-0" }, new Sprite { name = "keyboard-1" } };
// The renderer sits on the hint's child, as in the tests, where the hint shows its sprite.
var hintImage = new GameObject("HintImage");
hintImage.transform.SetParent(hintObject.transform);
var hintSprite = hintImage.AddComponent<SpriteRenderer>();
hintObject.SetActive(true);
var target = new GameObject("Target");
var targetHealth = target.AddComponent<TakingDamage>();
// With health 2 the target takes two hits: 2 to 1, then 1 to 0, when it is switched off.
targetHealth.health = 2;
var targetCollider = target.AddComponent<Collider2D>();
// The death screen is a child of the object tagged death and stays off until ActivateDeathScene.
var death = new GameObject("Death") { tag = "death" };
var deathScreen = Off("DeathScreen");
deathScreen.transform.SetParent(death.transform);
var loadPanel = Off("LoadPanel");
var slider = new GameObject("Slider").AddComponent<Slider>();
Console.WriteLine($"Scene built: player with {shooting.CurrentWeapon.State}, weapon menu, hint, target with health {targetHealth.health}, death screen, loading panel");

// PlayerLevel turns on General, Player and Console (per the tests); the frame then runs each
// behaviour's Start before any input arrives.
PlayerInputManager.PlayerLevel();
Host.Frame(0.02f);
var buttons = new[] { menu.butak, menu.butglock, menu.butsnipe, menu.butbazooka, menu.butuzi };
Console.WriteLine($"On foot, maps on: {MapsOn()}; weapon buttons shown: {string.Join(" ", buttons.Where(b => b.activeSelf).Select(b => b.name))}");

// Host.Perform fires only while the action's map is on, so without PlayerLevel above this would do
// nothing.
Host.Perform(PlayerInputManager.PlayerInput.Player.OpenWeaponsMenu);
Console.WriteLine($"OpenWeaponsMenu: panel shown {menu.WeaponMenu.activeSelf}, time scale {Time.timeScale}, maps on: {MapsOn()}");
// Weap6 selects index 5, the UZI; the tests expect it to close the menu and give back time scale 1
// and the Player maps.
menu.Weap6();
Console.WriteLine($"Weap6: weapon {shooting.CurrentWeapon.State}, panel shown {menu.WeaponMenu.activeSelf}, time scale {Time.timeScale}, maps on: {MapsOn()}");

Console.WriteLine($"Hint sprite: {hintSprite.sprite.name}");
// With time scale back at 1 each frame moves game time by 0.5 s; at the menu's 0.01 it would move
// only 0.005 s and the hint would not change.
for (var i = 0; i < 2; i++)
{
    Host.Frame(0.5f);
    Console.WriteLine($"After 0.5 s, hint sprite: {hintSprite.sprite.name}");
}
// The hint is on, so it hears the scheme change at once and shows a gamepad sprite without a
// frame.
control.SwitchCurrentControlScheme("Gamepad");
Console.WriteLine($"Scheme Gamepad, hint sprite: {hintSprite.sprite.name}");

// Hits until TakingDamage switches the target off; with health 2 that takes two passes.
while (target.activeSelf)
{
    GeneralFunctions.TakingDamageFromPlayer(targetCollider);
    Console.WriteLine($"Hit: health {targetHealth.health}, target on {target.activeSelf}");
}

// The tests expect the screen shown and PlayerInput replaced by an instance with every map off, so
// MapsOn prints an empty list.
GeneralFunctions.ActivateDeathScene();
Console.WriteLine($"Death scene: death screen shown {deathScreen.activeSelf}, maps on: {MapsOn()}");

// A bare MonoBehaviour only hosts the coroutine; DontDestroyOnLoad keeps it through the unload at
// scene activation, since the host steps coroutines only on objects that are on.
var loader = new GameObject("Loader").AddComponent<MonoBehaviour>();
GameObject.DontDestroyOnLoad(loader.gameObject);
var load = loader.StartCoroutine(GeneralFunctions.AsyncLoad("Level2", loadPanel, slider));
Console.WriteLine($"AsyncLoad: panel shown {loadPanel.activeSelf}, time scale {Time.timeScale}, maps on: {MapsOn()}");
// In the host each frame adds 0.3 to load progress up to 0.9 (0.3, 0.6, 0.9); once activation is
// allowed, the next frame switches the scene.
while (Host.Running(load))
{
    Host.Frame(0.02f);
    Console.WriteLine($"Frame: slider {slider.value}, time scale {Time.timeScale}, active scene '{SceneManager.GetActiveScene().name}'");
}
Console.WriteLine($"Load done: active scene '{SceneManager.GetActiveScene().name}', maps on: {MapsOn()}");
