// Stands in for Risk of Rain 2 and MMHOOK's hooks: a plain game of two bodies.
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace RoR2
{
    public class SkinDef : Object
    {
        public SkinDef[] baseSkins;
        public Sprite icon;
        public string nameToken, unlockableName;
        public GameObject rootObject;
        public CharacterModel.RendererInfo[] rendererInfos;
        public MeshReplacement[] meshReplacements;
        public GameObjectActivation[] gameObjectActivations;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;

        public struct GameObjectActivation
        {
            public GameObject gameObject;
            public bool shouldActivate;
        }

        public struct MeshReplacement
        {
            public Mesh mesh;
            public Renderer renderer;
        }

        public struct ProjectileGhostReplacement
        {
        }

        public struct MinionSkinReplacement
        {
        }
    }

    public class CharacterModel : MonoBehaviour
    {
        public RendererInfo[] baseRendererInfos;

        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
        }
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    public enum SurvivorIndex
    {
        Commando,
        Mage
    }

    public class SurvivorDef
    {
        public GameObject bodyPrefab;
    }

    public static class SurvivorCatalog
    {
        private static SurvivorDef[] survivorDefs;

        /// <summary>
        /// Makes a survivor of each body, in body order, unlike the game, which does not count
        /// every body as a survivor.
        /// </summary>
        public static void Init() => On.RoR2.SurvivorCatalog.Run(() => survivorDefs = BodyCatalog.bodyPrefabs.Select(body => new SurvivorDef { bodyPrefab = body }).ToArray());

        public static SurvivorDef GetSurvivorDef(SurvivorIndex survivorIndex) => survivorDefs[(int)survivorIndex];
    }

    public static class BodyCatalog
    {
        /// <summary>
        /// A fixed pair of bodies, unlike the game's catalog, which holds every body prefab it
        /// loads.
        /// </summary>
        internal static readonly GameObject[] bodyPrefabs = { new GameObject("CommandoBody"), new GameObject("MageBody") };
        private static SkinDef[][] skins;

        static BodyCatalog()
        {
            bodyPrefabs[0].AddComponent<CharacterModel>().baseRendererInfos = new[] { new CharacterModel.RendererInfo { defaultMaterial = new Material() } };
            Resources.assets["Prefabs/CharacterBodies/CommandoBody"] = bodyPrefabs[0];
            for (int i = 0; i < 8; i++)
            {
                new GameObject("MageRenderer" + i, bodyPrefabs[1]).AddComponent<Renderer>();
            }
            bodyPrefabs[1].AddComponent<ModelSkinController>().skins = new[] { new SkinDef { name = "skinMageDefault" } };
            skins = bodyPrefabs.Select(body => body.GetComponentInChildren<ModelSkinController>()?.skins ?? new SkinDef[0]).ToArray();
        }

        public static int FindBodyIndex(GameObject bodyPrefab) => System.Array.IndexOf(bodyPrefabs, bodyPrefab);

        public static SkinDef[] GetBodySkins(int bodyIndex) => skins[bodyIndex];
    }
}

namespace On.RoR2
{
    public static class SurvivorCatalog
    {
        public delegate void orig_Init();
        public delegate void hook_Init(orig_Init orig);

        public static event hook_Init Init;

        internal static void Run(orig_Init own) => (Init?.GetInvocationList() ?? new System.Delegate[0]).Cast<hook_Init>().Aggregate(own, (inner, hook) => () => hook(inner))();
    }
}
