// The start: it plays Unity's part on the stand-in engine. It loads the scene, runs its frames, and turns each line of
// standard input into one player action, as the game's buttons, pickups and triggers make it; then it prints what
// changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Seconds per frame. Main runs one frame after each accepted action, so "wait S" itself runs
    /// round(S / 0.1) - 1 frames to reach S in total. For example, wait 2 gives 19 + 1 = 20 frames,
    /// or 2 seconds. Wait 0.04 rounds to 0, runs no frames of its own and still gets the one frame.
    /// </summary>
    const float frame = 0.1f;
    /// <summary>
    /// Printed at startup and after every rejected line. The power-up names come from the enum, so
    /// the list follows it.
    /// </summary>
    static readonly string usage = "actions: start | run N | coin N | core N | powerup NAME | upgrade NAME | hit | pause | resume | revive | gameover"
        + " | wait S | medals | shop | info N | armor N | buy | close | floor | kill | kill now | quit\npower-ups: " + string.Join(", ", Enum.GetNames<PowerUpTypes>());

    static Scene scene;
    /// <summary>
    /// Collisions counted since the last start. Each hit reports the next count, up to the player's
    /// maxCollisions (3 in this scene), and later hits do nothing.
    /// </summary>
    static int hits;

    // Each action takes its word's argument (null when there is none) and says whether it was well formed.
    static readonly Dictionary<string, Func<string, bool>> actions = new Dictionary<string, Func<string, bool>>
    {
        ["start"] = Plain(() => { hits = 0; scene.counter.StopTimerWithoutExecution(); scene.gameManager.StartGame(); }),
        ["run"] = Number(metres => { scene.dataManager.AddToScore(metres); InfiniteObjectGenerator.distanceRunPlayer = scene.dataManager.GetScore(false); }),
        ["coin"] = Number(amount => scene.dataManager.ObtainedCoins((int)amount, true)),
        ["core"] = Number(amount => scene.dataManager.ObtainedCoins((int)amount, false)),
        ["powerup"] = PowerUp(powerUp => scene.dataManager.ObtainedPowerUp(powerUp)),
        ["upgrade"] = PowerUp(powerUp => scene.dataManager.UpgradePowerUp(powerUp)),
        ["hit"] = Plain(() => { if (hits < PlayerController.instance.maxCollisions) LifeControl.TriggerCollisionChangedEvent(++hits); }),
        ["pause"] = Plain(() => { scene.gameManager.PauseGame(true); scene.counter.PauseTimer(); }),
        ["resume"] = Plain(() => { scene.gameManager.PauseGame(false); scene.counter.ResumeTimer(); }),
        ["revive"] = Plain(() => scene.counter.StartCount()),
        ["gameover"] = Plain(() => scene.counter.ResetTimer()),
        ["wait"] = Number(seconds => { for (int i = 1; i < Math.Round(seconds / frame); i++) Engine.Frame(frame); }),
        ["medals"] = Plain(() => Screen().Where(e => e.Key.StartsWith("medal ")).ToList().ForEach(Show)),
        ["shop"] = Plain(() => scene.armor.InitializeHologram()),
        ["info"] = Number(armor => UpgradeControl.TriggerRefreshInfoArmorEvent((int)armor), 2),
        ["armor"] = Number(armor => UpgradeControl.TriggerRefreshArmorEvent((int)armor), 2),
        ["buy"] = Plain(() => scene.armor.BuyArmor()),
        ["close"] = Plain(UpgradeControl.TriggerHideArmorPanelEvent),
        ["floor"] = Plain(() => Console.WriteLine("  new floor: " + scene.SpawnFloor().floorRenderer[0].material.name)),
        ["kill"] = now => now == null ? Do(() => scene.villainDeathTexture.DissapearWithDelay())
            : now == "now" && Do(() => scene.villainDeathTexture.DissapearWithoutDelay()),
    };

    /// <summary>
    /// Prints the whole screen once, then after each accepted line only the entries whose text
    /// changed.
    /// </summary>
    public static void Main()
    {
        // Makes the screen's numbers use a dot as decimal separator whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        scene = new Scene();
        // Added after the scene's own GameOver listener, so pressing No ends the run first and
        // then prints this message.
        scene.counter.noButton.onClick.AddListener(() => Console.WriteLine("  No pressed: the run is over"));
        // The first frame runs every script's Start, for example GameManager caching
        // DataManager.instance, which StartGame needs before any action.
        Engine.Frame(frame);
        var shown = Screen();
        shown.ToList().ForEach(Show);
        Console.WriteLine(usage);
        string line;
        // Stops at end of input or at a line that is quit, with any spaces around it. Quit is not
        // in the table, so it never reaches the action lookup.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line is skipped with no frame and no usage.
            if (words.Length == 0)
            {
                continue;
            }
            // Three or more words, an unknown first word or an argument the action rejects prints
            // usage, and then no frame runs. ElementAtOrDefault gives null for a one-word line:
            // Plain requires that null, and Number's parse fails on it.
            if (words.Length > 2 || !actions.TryGetValue(words[0], out var action) || !action(words.ElementAtOrDefault(1)))
            {
                Console.WriteLine(usage);
                continue;
            }
            // Lets Update and any due coroutines react to the action before the screen is read.
            Engine.Frame(frame);
            var now = Screen();
            // Screen builds the same keys every time, so shown[e.Key] finds each one, and only
            // entries whose text differs are printed.
            now.Where(e => shown[e.Key] != e.Value).ToList().ForEach(Show);
            shown = now;
        }
    }

    /// <summary>
    /// Accepts only the bare word, so "pause 1" is rejected. Because &amp;&amp; stops at false, the
    /// action runs only after that check.
    /// </summary>
    static Func<string, bool> Plain(Action action) => argument => argument == null && Do(action);

    // A number from 0 to max.
    static Func<string, bool> Number(Action<float> action, float max = float.MaxValue) => argument =>
        float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) && number >= 0 && number <= max && Do(() => action(number));

    /// <summary>
    /// Names match case-insensitively. IsDefined is needed because Enum.TryParse also accepts a
    /// number string such as 99, which gives a value with no name.
    /// </summary>
    static Func<string, bool> PowerUp(Action<PowerUpTypes> action) => argument =>
        Enum.TryParse(argument, true, out PowerUpTypes powerUp) && Enum.IsDefined(powerUp) && Do(() => action(powerUp));

    /// <summary>
    /// Lets an action end a &amp;&amp; chain: it runs only once every earlier check has passed, and
    /// then the line counts as well formed.
    /// </summary>
    static bool Do(Action action)
    {
        action();
        return true;
    }

    static void Show(KeyValuePair<string, string> entry)
    {
        Console.WriteLine("  " + entry.Key + ": " + entry.Value);
    }

    // What the screen shows now, a line a thing.
    static Dictionary<string, string> Screen()
    {
        var data = scene.dataManager;
        var gui = scene.guiManager;
        var armor = scene.armor;
        // Entries print in this order. The armor info line reads its texts only while the info
        // panel is active and otherwise shows hidden.
        var screen = new Dictionary<string, string>
        {
            ["balance"] = data.GetTotalCoins(true) + " coins, " + data.GetTotalCoins(false) + " iron cores",
            ["run"] = data.GetScore(false) + " m, score " + data.GetScore(true).ToString("0.#") + ", " + data.GetLevelCoins(true) + " coins, "
                + data.GetLevelCoins(false) + " iron cores, " + data.GetPowerUpsTake() + " power-ups",
            ["lives"] = string.Join(" ", scene.Lives().Select(full => full ? "full" : "empty")),
            ["countdown"] = scene.counter.CounterText.text,
            ["mission complete"] = gui.inGameMissionCompletePanel.activeSelf ? gui.inGameMissionCompleteText.text + " (" + gui.inGameMissionCompleteIcon.sprite.name + ")" : "hidden",
            ["score multiplier"] = "x" + scene.achievements.GetScoreMultiplier().ToString("0.0"),
            ["laser y"] = scene.barrier.laserTransform.localPosition.y.ToString("0.00"),
            ["holograms y"] = scene.hologram2.transform.position.y.ToString("0.00") + ", " + scene.hologram3.transform.position.y.ToString("0.00"),
            ["villain death texture"] = scene.villainDeathTexture.gameObject.activeSelf ? "shown" : "hidden",
            ["shop labels"] = armor.coinsText.text + " coins, " + armor.diamondText.text + " iron cores",
            ["armor panel"] = armor.armorPanel.activeSelf ? "shown" : "hidden",
            ["armor info"] = !armor.infoArmorPanel.activeSelf ? "hidden" : armor.titleText.text + ": " + armor.descriptionText.text + " price "
                + armor.priceText.text + ", " + armor.specialPowerImage.sprite.name + ", " + string.Join(" ", armor.lifeBar.Where(b => b.activeSelf).Select(b => b.name)),
        };
        // Each id is looked up in the store list and in the revive list, giving "label, price |
        // label, price". FindChild succeeds because Scene adds a Pack of that name to both lists.
        foreach (var id in Scene.packIds)
        {
            var packs = new[] { scene.store.packs, scene.store.packsRevive }.Select(list => list.FindChild(id).GetComponent<Pack>());
            screen["pack " + id] = string.Join(" | ", packs.Select(pack => pack.label.text + ", " + pack.price.text));
        }
        // Medals are numbered from 1 on screen, so medal 1 is index 0, the first AchievementName.
        // The 21 matches the arrays that Scene builds.
        for (int i = 0; i < 21; i++)
        {
            var unlocked = scene.achievements.achievementsIcon[i].enabled ? "unlocked" : "locked";
            screen["medal " + (i + 1)] = scene.achievements.achievementsTitle[i].text + " - " + scene.achievements.achievementsDescription[i].text + " [" + unlocked + "]";
        }
        return screen;
    }
}
