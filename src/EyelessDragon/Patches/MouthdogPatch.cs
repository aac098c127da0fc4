/*
 * Replaces the look of each MouthDogAI with the dragon prefab, running after the dog's Start
 * method. It hides the dog's renderers and places a copy of the prefab under the dog's model. It
 * then moves each dragon bone onto the dog bone with the same name, so the dragon follows the
 * dog's animations. It reads the prefab that ModBase.Awake stored, so the swap only works once
 * that load has succeeded.
 */
using System.Linq;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EyelessDragon.Patches {
    [HarmonyPatch(typeof(MouthDogAI), "Start")]
    public class MouthdogPatch { 

        public static BepInEx.Logging.ManualLogSource mls = BepInEx.Logging.Logger.CreateLogSource(PluginInfo.modGUID);

        public void Update() {
        }

        [HarmonyPostfix]
        public static void EyelessDragonSwap(MouthDogAI __instance) {
            mls.LogInfo("Swapping Dog.");
            if (ModBase.dragonObj == null) {
                mls.LogError("Could not find new dog model!");
                return;
            }

            // Get MouthDogModel
            Transform dogModel = __instance.transform.Find("MouthDogModel");
            if (dogModel == null) {
                mls.LogError("Could not get the MouthDogModel!");
                return;
            }
            // Get the armature
            Transform armature = dogModel.Find("AnimContainer").Find("Armature");
            if (armature == null) {
                mls.LogError("Could not get the armature!");
                return;
            }

            // Disable model renderers
            foreach (Renderer r in dogModel.GetComponentsInChildren<Renderer>()) {
                r.enabled = false;
            }

            // Load the new model
            GameObject dragonInstance = Object.Instantiate(ModBase.dragonObj);
            mls.LogInfo("New dog loaded.");
            // Resetting the local transform lines the dragon up with the dog model's origin, at
            // the model's own scale.
            dragonInstance.transform.SetParent(dogModel);
            dragonInstance.transform.localPosition = Vector3.zero;
            dragonInstance.transform.localRotation = Quaternion.identity;
            dragonInstance.transform.localScale = Vector3.one;

            // Get all bones recursively using Armature and Dragon.
            Transform[] dogBones = armature.GetComponentsInChildren<Transform>();
            Transform[] dragonBones = dragonInstance.GetComponentsInChildren<Transform>();
            string[] tallBones = {"Neck1", "Neck2"};

            // Attempt all bone transfers
            foreach (Transform dogBone in dogBones) {
                foreach (Transform dragonBone in dragonBones) {
                    if (dragonBone.name == dogBone.name) {
                        // World position is kept, so each dragon bone stays where the prefab
                        // placed it but from then on moves with the matching dog bone.
                        dragonBone.SetParent(dogBone, true);
                        if (tallBones.Contains(dragonBone.name)) {
                            // For example, a neck bone at height 1.0 that points straight up ends
                            // at 1.5.
                            dragonBone.position += dragonBone.up * 0.5f;
                        }
                        // Only the first dragon bone with a given name is moved for each dog bone.
                        break;
                    }
                }
            }
        }
    }
}
