/*
 * Base of every test class: each test gets a reset engine and cleared PlayerPrefs, and the helpers
 * feed typed commands to Program.Execute and read game state back. The engine's lists and the
 * singletons are static and shared, so the assembly attribute runs tests one at a time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts a fresh game and plays it with the example host's typed commands.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    protected static void Collect(params string[] items)
    {
        // Each pick-up is found by its item name with PickUp appended and collected by touching it
        // with the player.
        foreach (string item in items) Run("touch Player " + item + "PickUp");
    }

    /// Opens the inventory, clicks each picture, closes it again.
    protected static void UseInInventory(params string[] pictures)
    {
        Run("press Jump");
        foreach (string picture in pictures) Run("hover " + picture + "-Pic", "click");
        Run("hover", "press Jump");
    }

    protected static GameObject Obj(string name) => GameObject.Find(name);

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static PlayerController Player => PlayerController.instance;

    protected static InventoryDatabase Data => InventoryDatabase.instance;

    /// <summary>
    /// Counts only components on objects active in the hierarchy, so inactive bullets are left out.
    /// </summary>
    protected static int Active<T>() where T : Component =>
        Resources.FindObjectsOfTypeAll<T>().Count(c => c.gameObject.activeInHierarchy);

    /// <summary>
    /// Reads a field by name, private ones included, but a private field declared in a base class
    /// is not found.
    /// </summary>
    protected static T Field<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
}
