// Stand-in for the game: the eyeless dog, laid out as the game's prefab is.
using UnityEngine;

namespace GameNetcodeStuff
{
    public class MouthDogAI : MonoBehaviour
    {
        /// <summary>
        /// Empty here, so a spawned dog runs only what patches add to Start.
        /// </summary>
        public void Start() { }

        public static GameObject Spawn()
        {
            GameObject dog = new GameObject("MouthDog");
            Transform bone = Transform.Create("MouthDogModel", dog.transform);
            Transform.Create("DogMesh", bone).gameObject.AddComponent<Renderer>();
            foreach (string name in new[] { "AnimContainer", "Armature", "Torso", "Neck1", "Neck2" })
            {
                bone = Transform.Create(name, bone);
                bone.localPosition = new Vector3(0f, 0.5f, 0f);
            }
            dog.AddComponent<MouthDogAI>();
            return dog;
        }
    }
}
