/*
 * Runs the plugin against the stubs: each test calls Load to install a bundle file and a fresh
 * plugin, then spawns dogs and checks the captured log, whether the first renderer is still
 * enabled, and the bones added under the dog. All tests share one bundle path beside the test
 * binary. Static fields initialize in textual order, so bundlePath is set before dragonBundle
 * reads the file, and that read runs before any Load deletes or rewrites it.
 */
using System;
using System.IO;
using EyelessDragon;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using Xunit;

public class PluginTests
{
    private static readonly string bundlePath = Path.Combine(AppContext.BaseDirectory, "dragondog");
    private static readonly string dragonBundle = File.ReadAllText(bundlePath);

    // Writes the bundle (null removes it) and adds the plugin as the loader does.
    private static StringWriter Load(string bundle)
    {
        // Clears earlier Harmony patches so that each new plugin's patches do not stack on those
        // from a previous Load.
        new Harmony("tests").UnpatchAll();
        File.Delete(bundlePath);
        if (bundle != null)
        {
            File.WriteAllText(bundlePath, bundle);
        }
        StringWriter log = new();
        // The stub loggers write to Console, so redirecting it captures every log line in the
        // returned writer.
        Console.SetOut(log);
        new GameObject("Plugin").AddComponent<ModBase>();
        return log;
    }

    private static bool MeshEnabled(GameObject dog) => dog.GetComponentsInChildren<Renderer>()[0].enabled;

    [Fact]
    public void PluginStartPatchesSpawnedDogs()
    {
        Assert.Contains("[Info   :MelneVo.EyelessDragon] Plugin EyelessDragon is loaded!", Load(dragonBundle).ToString());
        Assert.False(MeshEnabled(MouthDogAI.Spawn()));
    }

    [Fact]
    public void EachDogBecomesADragon()
    {
        Load(dragonBundle);
        for (int i = 0; i < 2; i++)
        {
            GameObject dog = MouthDogAI.Spawn();
            Transform torso = dog.transform.Find("MouthDogModel").Find("AnimContainer").Find("Armature").Find("Torso");
            // The dog's own Neck1 is at y 2.0, since AnimContainer through Neck1 each add 0.5, so
            // a reading of 0.5 shows the nested Neck1 is not at its parent's height.
            Assert.Equal(0.5f, torso.Find("Neck1").Find("Neck1").position.y);
            Assert.NotNull(torso.Find("Torso").Find("Tail"));
            Assert.False(MeshEnabled(dog));
        }
    }

    [Fact]
    public void StartAndSwapErrorsLeaveDogsAsTheyWere()
    {
        StringWriter log = Load(null);
        MouthDogAI.Spawn();
        Assert.Contains("[Error  :MelneVo.EyelessDragon] Failed to load custom assets.", log.ToString());
        Assert.DoesNotContain("Swapping Dog.", log.ToString());

        // This bundle loads, but its only asset is Other.prefab, so the dragon prefab lookup
        // returns null.
        log = Load("Other.prefab/Torso");
        Assert.True(MeshEnabled(MouthDogAI.Spawn()));
        Assert.Contains("I wasn't able to load my own dragondog prefab..", log.ToString());
        Assert.Contains("Could not find new dog model!", log.ToString());

        log = Load(dragonBundle);
        // A bare MouthDogAI, with no MouthDogModel child, drives the model lookup down its error
        // path.
        new GameObject("MouthDog").AddComponent<MouthDogAI>();
        Assert.Contains("Could not get the MouthDogModel!", log.ToString());
    }
}
