/*
 * Base for the game tests, driving the engine host frame by frame: each test gets fresh scene
 * registrations, released keys, normal time and empty PlayerPrefs, then loads scenes, waits a
 * number of frames, holds keys and runs clicks inside a frame. Tests run one at a time because
 * this state is static.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host as the start does: the scenes that Scenes builds, frames, keys and clicks.
public abstract class Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor resets the shared state
    /// before every one.
    /// </summary>
    protected Play()
    {
        Scenes.Register();
        foreach (KeyCode key in Enum.GetValues<KeyCode>()) Input.Release(key);
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
    }

    protected static ZombieGenerator zombies;

    protected static void Load(int scene)
    {
        // Scene 0 always loads first, even for scene 1; the generator is kept for SpawnZombie and
        // is null on scenes without one.
        SceneManager.LoadScene(0);
        if (scene != 0) SceneManager.LoadScene(scene);
        zombies = GameObject.Find("ZombieGenerator")?.GetComponent<ZombieGenerator>();
        Engine.RunFrame();
    }

    protected static void OpenShop(Func<ShopManager, Action> tab = null)
    {
        Load(0);
        Click(Find<HomeManager>("HomeManager").ShowShopPanel);
        Wait(0.1f);
        if (tab != null) Click(tab(ShopManager._instance));
    }

    // Stops the generators, so that only the zombies a test spawns come.
    protected static void Quiet()
    {
        foreach (string generator in new[] { "ZombieGenerator", "GiftGenerator", "HealthBoxGenerator" })
            GameObject.Find(generator).SetActive(false);
    }

    protected static void Wait(float seconds)
    {
        // Runs 60 frames per second asked for: Wait(0.1f) gives 6 frames, Wait(2.1f) gives 126.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.RunFrame();
    }

    protected static void Click(Action button) => Engine.RunFrame(button);

    protected static void Hold(KeyCode key, float seconds)
    {
        Input.Hold(key);
        Wait(seconds);
        Input.Release(key);
        // One more frame lets the release be seen, so a Hold runs seconds × 60 + 1 frames.
        Engine.RunFrame();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Find<Text>(name).text;

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    protected static Zombie SpawnZombie(float x, int type = 1)
    {
        GameObject prefab = type == 1 ? zombies.zombieObj1 : type == 2 ? zombies.zombieObj2 : zombies.zombieObj3;
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, -2, 0), Quaternion.identity).GetComponent<Zombie>();
    }
}
