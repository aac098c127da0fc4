// The host's part: loads the plugin as the loader does, then spawns two dogs.
using System;
using EyelessDragon;
using GameNetcodeStuff;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<ModBase>();
for (int i = 1; i <= 2; i++)
{
    GameObject dog = MouthDogAI.Spawn();
    Console.WriteLine($"Dog {i}:");
    foreach (Transform node in dog.GetComponentsInChildren<Transform>())
    {
        Console.WriteLine($"  {PathOf(node)} {node.position}");
    }
    foreach (Renderer renderer in dog.GetComponentsInChildren<Renderer>())
    {
        Console.WriteLine($"  {renderer.name} renderer enabled: {renderer.enabled}");
    }
}

static string PathOf(Transform node) => node.parent == null ? node.name : PathOf(node.parent) + "/" + node.name;
