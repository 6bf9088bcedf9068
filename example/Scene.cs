// The game's scene as its scene file would hold it: the objects, their scripts and the inspector's wiring.
// Sprites, materials and clips are blank placeholders with names.
using System.Collections.Generic;
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates every object the host needs in its constructor and keeps the scripts the host reads.
/// Scripts set their static instance fields in Awake, which runs only when the constructor ends, so
/// every field is wired first.
/// </summary>
public class Scene
{
    /// <summary>
    /// Each id names a Pack child under both store lists. Program finds the packs by these names,
    /// so both read this one array.
    /// </summary>
    public static readonly string[] packIds = { "com.valvilix.smallpackcoins", "com.valvilix.bigpackcoinss", "com.valvilix.smallpackdiamonds", "com.valvilix.bigpackdiamonds" };

    public GameManager gameManager;
    public DataManager dataManager;
    public GUIManager guiManager;
    public AchievementsControl achievements;
    public LifeControl life;
    public ArmorControl armor;
    public Counter counter;
    public InAppPurchasing store;
    public BarierMovable barrier;
    public ManageDeathTexture villainDeathTexture;
    public GameObject hologram2, hologram3;
    public Material[] floorMaterials = new Material[5];
    /// <summary>
    /// Objects made by Script, kept inactive until the constructor's last line turns them on.
    /// </summary>
    List<GameObject> loading = new List<GameObject>();

    // Unloads the scene that was there and loads this one: Awake and OnEnable run once all is wired.
    public Scene()
    {
        // Destroying the previous objects calls their OnDestroy and drops their coroutines. Frames
        // then no longer run the old scripts, and the new Awake calls replace the static instance
        // fields.
        Engine.Clear();
        // DataManager is made first, so its Awake and OnEnable run before those of every script
        // made after it.
        dataManager = Script<DataManager>("DataManager");
        gameManager = Script<GameManager>("GameManager");

        guiManager = Script<GUIManager>("GUIManager");
        var panel = guiManager.inGameMissionCompletePanel = Node("InGameMissionCompletePanel", guiManager.transform);
        // Stays hidden until ShowInGameMissionCompletePanel fills and shows it, and Program prints
        // hidden meanwhile.
        panel.SetActive(false);
        guiManager.inGameMissionCompleteText = Add<Text>("Description", panel.transform);
        guiManager.inGameMissionCompleteIcon = Add<Image>("Icon", panel.transform);

        var audio = Script<AudioManager>("AudioManager");
        audio.soundEffectsAudio = audio.gameObject.AddComponent<AudioSource>();
        audio.guiTapSoundEffect = new AudioClip { name = "GUITap" };

        achievements = Script<AchievementsControl>("AchievementsControl");
        // 21 medals indexed as AchievementName. Each row holds an icon sprite named after its
        // index, a title and a description.
        var icons = achievements.achievementsIcon = new Image[21];
        var titles = achievements.achievementsTitle = new Text[21];
        var descriptions = achievements.achievementsDescription = new Text[21];
        for (int i = 0; i < 21; i++)
        {
            var row = Node("Medal" + i, achievements.transform).transform;
            icons[i] = Add<Image>("Icon", row);
            icons[i].sprite = new Sprite { name = "MedalIcon" + i };
            titles[i] = Add<Text>("Title", row);
            descriptions[i] = Add<Text>("Description", row);
        }

        // Three collisions per run, matching the three slots each character gets below. Program's
        // hit stops at this number.
        Script<PlayerController>("Player").maxCollisions = 3;
        life = Script<LifeControl>("LifeControl");
        life.lifeSlotsHolder = new Transform[3];
        for (int character = 0; character < 3; character++)
        {
            life.lifeSlotsHolder[character] = Node("LifeSlots" + character, life.transform).transform;
            for (int slot = 0; slot < 3; slot++)
            {
                // The Full node is each slot's first and only child. Lives reads GetChild(0) of
                // every slot, so it must stay first.
                Node("Full", Node("Slot" + slot, life.lifeSlotsHolder[character]).transform);
            }
        }

        armor = Script<ArmorControl>("ArmorControl");
        armor.armorPanel = Node("ArmorPanel", armor.transform);
        var info = (armor.infoArmorPanel = Node("InfoArmorPanel", armor.transform)).transform;
        armor.infoButton = Node("InfoButton", armor.transform);
        armor.specialPowerSprite = new[] { new Sprite { name = "SpecialPower1" }, new Sprite { name = "SpecialPower2" } };
        armor.lifeBar = new[] { Node("LifeBar1", info), Node("LifeBar2", info) };
        armor.specialPowerImage = Add<Image>("SpecialPower", info);
        armor.titleText = Add<Text>("Title", info);
        armor.descriptionText = Add<Text>("Description", info);
        armor.priceText = Add<Text>("Price", info);
        armor.coinsText = Add<Text>("Coins", armor.transform);
        armor.diamondText = Add<Text>("IronCores", armor.transform);
        // Root objects: with no parent, their position is their localPosition, which Program
        // prints.
        hologram2 = Node("HologramCharacter2", null);
        hologram3 = Node("HologramCharacter3", null);

        counter = Script<Counter>("Counter");
        counter.CounterText = Add<Text>("CounterText", counter.transform);
        counter.CounterText.text = "05";
        counter.noButton = Add<Button>("No", counter.transform);
        // The No button ends the run through GameManager.GameOver, and Program adds a second
        // listener after this one.
        counter.noButton.onClick.AddListener(gameManager.GameOver);

        store = Script<InAppPurchasing>("InAppPurchasing");
        store.packs = Node("Packs", store.transform).transform;
        store.packsRevive = Node("PacksRevive", store.transform).transform;
        // Each id gets a Pack with Price and Label texts in both lists, so the store and revive
        // panels have the same four rows.
        foreach (var id in packIds)
        {
            foreach (var list in new[] { store.packs, store.packsRevive })
            {
                var pack = Add<Pack>(id, list);
                pack.price = Add<Text>("Price", pack.transform);
                pack.label = Add<Text>("Label", pack.transform);
            }
        }

        barrier = Script<BarierMovable>("LaserBarrier");
        barrier.laserTransform = Node("Laser", barrier.transform).transform;
        barrier.laserCollider = barrier.gameObject.AddComponent<BoxCollider>();
        // The chained assignment puts the same value, 0.7 above the barrier, into both the laser's
        // local position and the collider's centre.
        barrier.laserTransform.localPosition = barrier.laserCollider.center = new Vector3(0, 0.7f, 0);

        villainDeathTexture = Script<ManageDeathTexture>("VillainDeathTexture");
        for (int i = 0; i < 5; i++)
        {
            floorMaterials[i] = new Material { name = "Floor" + i };
        }

        // Turning objects on in creation order runs, for each object in turn, Awake and then
        // OnEnable. Start waits for the first Engine.Frame.
        loading.ForEach(o => o.SetActive(true));
    }

    // A floor piece as the track spawns it: its script picks the material on Awake.
    public ChangeFloorOnStartup SpawnFloor()
    {
        var floor = new GameObject("Floor");
        // Kept inactive while it is built, because AddComponent on an active object would run
        // Awake at once, before the renderers and materials are set.
        floor.SetActive(false);
        var change = floor.AddComponent<ChangeFloorOnStartup>();
        change.floorRenderer = new[] { Add<MeshRenderer>("Left", floor.transform), Add<MeshRenderer>("Right", floor.transform) };
        change.materialFloor = floorMaterials;
        floor.SetActive(true);
        return change;
    }

    // The selected character's life slots: true where the slot shows its full icon.
    public bool[] Lives()
    {
        // The selected character must be 0 to 2, matching the three holders the constructor
        // builds.
        var slots = life.lifeSlotsHolder[dataManager.GetSelectedCharacter()];
        return Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).GetChild(0).gameObject.activeSelf).ToArray();
    }

    /// <summary>
    /// Inactive and listed in loading, so its Awake waits until the constructor has wired every
    /// field.
    /// </summary>
    T Script<T>(string name) where T : MonoBehaviour, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        loading.Add(gameObject);
        return gameObject.AddComponent<T>();
    }

    static GameObject Node(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        // A null parent leaves the object at the root, so SetParent is only called with a real
        // parent.
        if (parent != null)
        {
            gameObject.transform.SetParent(parent);
        }
        return gameObject;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Node(name, parent).AddComponent<T>();
    }
}
