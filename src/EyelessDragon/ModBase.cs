/*
 * Loads an asset bundle from the folder that holds the plugin assembly, keeps one prefab from it
 * in a static field, and then applies every Harmony patch in the assembly. The static fields are
 * the state the patches read, so patching happens only after the bundle load. If the bundle fails
 * to load, no patch is applied and the game runs unchanged.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.Reflection;
using UnityEngine;

namespace EyelessDragon
{
    public static class PluginInfo
    {
        public const string modGUID = "MelneVo.EyelessDragon";
        public const string modName = "EyelessDragon";
        public const string modVers = "1.0.0.0";
    }

    [BepInPlugin(PluginInfo.modGUID, PluginInfo.modName, PluginInfo.modVers)]
    public class ModBase : BaseUnityPlugin
    {
        public static ModBase instance;
        public static AssetBundle eyelessDragonBundle;
        public static GameObject dragonObj;

        public static ManualLogSource mls = BepInEx.Logging.Logger.CreateLogSource(PluginInfo.modGUID);
        private readonly Harmony harmony = new Harmony(PluginInfo.modGUID);

        private void Awake()
        {
            // Keeps the first plugin instance if Awake runs more than once.
            if (instance == null)
            {
                instance = this;
            }

            // Mod-specific Logging
            mls.LogInfo("Plugin " + PluginInfo.modName + " is loaded! (The dragon awakes.)");

            // Initialize prefabs
            string assetDir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The bundle file must sit next to the plugin DLL under exactly this name, with no
            // extension.
            eyelessDragonBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(assetDir, "dragondog"));
            if (eyelessDragonBundle == null)
            {
                mls.LogError("Failed to load custom assets.");
                

            } else
            {
                dragonObj = eyelessDragonBundle.LoadAsset<GameObject>("DragonDog.prefab");
                // Patching still goes ahead when the prefab is missing, and the patch then checks
                // dragonObj and skips the swap.
                if (dragonObj == null) {
                    mls.LogError("I wasn't able to load my own dragondog prefab..");
                }

                // Harmony
                Harmony.CreateAndPatchAll(Assembly.GetExecutingAssembly());
            }
        }
    }
}
