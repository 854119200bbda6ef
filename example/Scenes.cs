// Example host, the engine's part: builds each scene's objects when the scene loads, with blank
// placeholders for art and sound, and sets their fields as the engine's scene loader would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// The method a scene wires to a widget's value change, on the object named.
    public static readonly Dictionary<Component, (GameObject target, string method)> onChange = new Dictionary<Component, (GameObject, string)>();

    static Scenes()
    {
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// Loads a scene at the end of one frame, then runs the frame in which its objects start.
    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        Engine.Frame();
        Engine.Frame();
    }

    static void Build(string scene)
    {
        switch (scene)
        {
            case "Main":
                Level();
                GameObject shop = Obj("Shop");
                Add<Collider2D>(shop);
                Add<ShopItem>(shop, "buyText", Obj("BuyText", shop, active: false), "packs", new[] { Obj("Pack1", shop), Obj("Pack2", shop) },
                    "costText", Label("CostText", shop), "isHealthRestore", true, "itemCost", 20);
                foreach (string item in new[] { "Bazooka", "Pistol", "Shield", "Health", "Health+", "Attack", "Attackspeed", "Speed", "InvinciblePotion" })
                {
                    GameObject pickUp = Obj(item + "PickUp");
                    Add<Collider2D>(pickUp);
                    Add<PickUp>(pickUp, "itemToCollect", item);
                }
                GameObject room = Obj("Room");
                room.transform.position = new Vector3(20f, 0f);
                Add<Collider2D>(room);
                GameObject enemy = Obj("Enemy", room, "Enemy");
                enemy.transform.localPosition = new Vector3(3f, 2f);
                Add<Collider2D>(enemy);
                Add<EnemyController>(enemy, "health", 50, "damage", 2, "speed", 1f, "theRB", Add<Rigidbody2D>(enemy));
                Add<RoomController>(room, "closeWhenEntered", true, "listOfOpponents", new List<GameObject> { enemy },
                    "doors", new List<GameObject> { Obj("Door", room, active: false) });
                Puddle("Puddle", true);
                Add<Collider2D>(Obj("Cable", tag: "Cable"));
                break;
            case "FinalBossFight":
                Level();
                GameObject boss = Obj("WashingMachine", tag: "Enemy");
                boss.transform.position = new Vector3(0f, 5f);
                Add<Collider2D>(boss);
                GameObject looks = Obj("Looks", boss);
                foreach (string part in new[] { "body", "green happy", "orange annoyed", "red angry", "dead glitch", "dead x",
                    " water spilling out", "water full", "water 2 3rds", "water 1 3rd", "water empty" })
                    Obj(part, looks);
                Add<BossController>(boss, "health", 400, "puddle", Puddle("BossPuddle", false));
                Add<ShowHurtingOfWashmachine>(boss, "washMachine", looks);
                break;
            case "WinScreen":
            case "LoseScreen":
                Add<winLoseScreen>(Obj("Screen"));
                Obj("Inventory", active: false);
                break;
            case "Options":
                GameObject options = Obj("Options");
                Dropdown dropdown = Add<Dropdown>(Obj("Resolution", options));
                Slider slider = Add<Slider>(Obj("Volume", options));
                Add<OptionScripts>(options, "resolution", dropdown, "tog", Add<Toggle>(Obj("Fullscreen", options)),
                    "t", Label("ResolutionText", options), "sl", slider);
                onChange[dropdown] = (options, "refreshList");
                onChange[slider] = (options, "changeVolume");
                Obj("Inventory", active: false);
                break;
            case "MainMenu":
                Obj("Inventory", active: false);
                break;
            default:
                System.Console.WriteLine("no scene named " + scene);
                break;
        }
    }

    /// What the main level and the boss fight share: sound, inventory, player, camera and HUD.
    static void Level()
    {
        string[] loops = { "BackgroundWalpaper", "BossFightMusic", "Shield", "Yay", "Sad" };
        string[] shots = { "Shot", "Rocket", "SwitchWeapon", "Box", "Drink", "Buy" };
        Add<SoundManager>(Obj("SoundManager"), "sounds", loops.Concat(shots)
            .Select(n => new Sound { name = n, audio = new AudioClip { name = n }, volume = 1f, loop = loops.Contains(n) }).ToArray());

        GameObject inventory = Obj("Inventory");
        Add<InventoryHandler>(inventory, "healAmountHealthPack", 5, "healthUpPackUpgradeAmount", 5,
            "fireRateOnPotion", 0.1f, "fireRatePotionDuration", 10f, "attackBoostDamage", 2, "attackBoostPotionDuration", 10f,
            "speedBoostSpeed", 10f, "speedBoostPotionDuration", 10f, "invincibilityPotionDuration", 10f);
        Obj("Curser", inventory);
        foreach (string pic in new[] { "AK", "Bazooka", "Pistol", "Shield", "Health", "SpeedBoost", "Health+", "Attack", "Invincible", "AttackSpeed" })
            Add<InventoryCollider>(Obj(pic + "-Pic", inventory));
        Label("Description", inventory, "Zeige mit der Maus auf einen Gegenstand.");
        for (int i = 1; i <= 6; i++) Label("Item" + i, inventory);
        for (int i = 2; i <= 4; i++) Label("Weapon" + i, inventory, "???");
        Add<InventoryDatabase>(Obj("InventoryData"));

        GameObject player = Obj("Player", tag: "Player");
        Add<Collider2D>(player);
        Rigidbody2D body = Add<Rigidbody2D>(player);
        Add<PlayerController>(player, "invincibilityTimeOnHit", 1f, "healthmaterial", new Material(), "maxHealth", 10);
        Add<Animator>(Obj("EnergyShield", player));
        Add<MovingPlayer>(player, "moveSpeed", 5f, "theRB", body, "weapons", new[] { Obj("AK", player), Obj("Bazooka", player), Obj("Pistol", player) });
        var aim = new List<object> { "bulletsToFire", new[] { Bullet("Bullet", "Untagged"), Bullet("Rocket", "Rocket"), Bullet("PistolBullet", "Pistol") } };
        foreach (string side in new[] { "Front", "Left", "Right", "Back" })
        {
            GameObject bone = Obj("Bone" + side, player);
            aim.AddRange(new object[] { "bone" + side, bone, "firePoint" + side, Obj("FirePoint" + side, bone).transform });
        }
        Add<WeaponAim>(player, aim.ToArray());

        GameObject camera = Obj("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Add<Camera>(camera);
        Add<CameraController>(camera);

        GameObject ui = Obj("UI");
        Add<UIController>(ui, "pauseMenu", Obj("PauseMenu", ui, active: false), "mainMenu", "MainMenu", "CoinText", Label("CoinText", ui));
        Add<LevelManager>(Obj("LevelManager"), "currentCoins", 50);
        GameObject buffs = Obj("BuffDisplay", ui);
        Add<BuffDisplay>(buffs, "attackSpeedIcon", Obj("AttackSpeedIcon", buffs, active: false),
            "invincibilityIcon", Obj("InvincibleIcon", buffs, active: false), "attackBoostIcon", Obj("AttackBoostIcon", buffs, active: false));
    }

    /// An inactive bullet prefab.
    static GameObject Bullet(string name, string tag)
    {
        GameObject bullet = Obj(name, tag: tag, active: false);
        Add<Collider2D>(bullet);
        Add<PlayerBullet>(bullet, "speed", 10f, "theRB", Add<Rigidbody2D>(bullet));
        return bullet;
    }

    static GameObject Puddle(string name, bool active)
    {
        GameObject puddle = Obj(name, active: active);
        Add<Collider2D>(puddle);
        Sprite plain = new Sprite { name = "puddle" };
        Add<Puddles>(puddle, "electricalpuddle", Add<SpriteRenderer>(puddle, "sprite", plain),
            "ePuddle", new Sprite { name = "electrical puddle" }, "defaultPuddles", plain);
        return puddle;
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        if (!active) o.SetActive(false);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent), "text", text);

    /// Adds a component and sets its fields, private serialized ones too, by name and value.
    public static T Add<T>(GameObject o, params object[] fields) where T : Component
    {
        T component = o.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
