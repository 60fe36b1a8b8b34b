/*
 * Adds one more skin to the Mage survivor, built from an asset bundle embedded in the plugin
 * assembly. Awake loads the bundle into static fields and hooks SurvivorCatalog.Init. Once the
 * game's own Init has run, AddSkin builds a material, a mesh swap and a renderer layout. It then
 * appends the resulting SkinDef to the body's ModelSkinController and copies the enlarged array
 * into BodyCatalog's private skins table. AddSkin reads the survivor definition through the
 * catalog, so it is called only after orig() returns.
 */
using BepInEx;
using RoR2;
using R2API;
using UnityEngine;
using System.Reflection;
using UnityEngine.Rendering;
using System;
using R2API.Utils;

namespace Moira
{
    [BepInDependency("com.bepis.r2api")]
    [BepInPlugin("com.Garterio.MoiraBansheeArtificerSkin", "MoiraBanshee", "1.0.0")]
    [R2APISubmoduleDependency(nameof(PrefabAPI), nameof(LoadoutAPI), nameof(SurvivorAPI), nameof(ResourcesAPI))]
    public class Venusaur : BaseUnityPlugin
    {
        /// <summary>
        /// Static, so the bundle is shared with AddSkin and loaded once per process, however many
        /// times Awake runs.
        /// </summary>
        public static AssetBundle MainAssetBundle;
        public static AssetBundleResourcesProvider Provider;

        private void Awake()
        {
            // Unity reports an error when the same bundle is loaded twice, so a repeated Awake
            // skips loading.
            if (MainAssetBundle == null)
            {
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Moira.moira"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                    Provider = new AssetBundleResourcesProvider("@Moira", MainAssetBundle);
                }
            }

            // The hook wraps the original initializer; both AddSkin calls happen inside it.
            On.RoR2.SurvivorCatalog.Init += (orig) =>
            {
                orig();
                AddSkin();
            };


        }

        private void AddSkin()
        {
            SurvivorDef survivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Mage);

            GameObject bodyPrefab = survivorDef.bodyPrefab;
            // Passing true includes inactive children. Every index used below is a position in
            // this hierarchy order, so changing the body prefab shifts which objects they name.
            Renderer[] renderers = bodyPrefab.GetComponentsInChildren<Renderer>(true);

            // The object holding the skin controller becomes the skin's RootObject, and its skins
            // array is extended below.
            ModelSkinController modelSkinController = bodyPrefab.GetComponentInChildren<ModelSkinController>();
            GameObject model = modelSkinController.gameObject;

            // Instantiate copies the Commando body's first material, so its shader and properties
            // are reused without altering Commando's own material.
            Material skin = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);


            skin.SetColor("_Color", Color.white);
            // The base and emission textures come from the bundle material "Moira" and are set
            // onto the copied shader's property names.
            skin.SetTexture("_MainTex", MainAssetBundle.LoadAsset<Material>("Moira").GetTexture("_MainTex"));
            skin.SetColor("_EmColor", new Color(0.6f,0.1f,1f));
            skin.SetFloat("_EmPower", 1.2f);
            skin.SetTexture("_EmTex", MainAssetBundle.LoadAsset<Material>("Moira").GetTexture("_EmissionMap"));
            skin.SetFloat("_NormalStrength", 1f);


            LoadoutAPI.SkinDefInfo skinDefInfo = new LoadoutAPI.SkinDefInfo
            {
                Icon = MainAssetBundle.LoadAsset<Sprite>("portrait"),
                Name = "Moira Banshee",
                NameToken = "Moira Banshee",
                RootObject = model,
                BaseSkins = new SkinDef[]
                {
                    modelSkinController.skins[0]
                },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[]
                {
                    new SkinDef.GameObjectActivation
                    {
                        // These objects are turned off while the skin is worn.
                        gameObject = renderers[0].gameObject,
                        shouldActivate = false,
                    },
                    new SkinDef.GameObjectActivation
                    {
                        gameObject = renderers[1].gameObject,
                        shouldActivate = false,
                    },
                    new SkinDef.GameObjectActivation
                    {
                        gameObject = renderers[6].gameObject,
                        shouldActivate = false,
                    },
                },
                RendererInfos = new CharacterModel.RendererInfo[]
                {
                    new CharacterModel.RendererInfo
                    {
                        // Renderer 7 gets the new material and also the mesh swap below. The other
                        // listed renderers get no material, no shadows and no overlays.
                        defaultMaterial = skin,
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = renderers[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = null,
                        defaultShadowCastingMode = ShadowCastingMode.Off,
                        ignoreOverlays = true,
                        renderer = renderers[3],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = null,
                        defaultShadowCastingMode = ShadowCastingMode.Off,
                        ignoreOverlays = true,
                        renderer = renderers[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = null,
                        defaultShadowCastingMode = ShadowCastingMode.Off,
                        ignoreOverlays = true,
                        renderer = renderers[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = null,
                        defaultShadowCastingMode = ShadowCastingMode.Off,
                        ignoreOverlays = true,
                        renderer = renderers[2],
                    },
                },
                MeshReplacements = new SkinDef.MeshReplacement[]
                {
                    new SkinDef.MeshReplacement
                    {
                        mesh = MainAssetBundle.LoadAsset<Mesh>("moira"),
                        renderer = renderers[7]
                    }
                },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[]
                {


                },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[]
                {


                }
            };
            // Array.Resize allocates a new array and assigns it back through ref. For example, two
            // skins become three, and the new one goes in the last slot, index 2.
            Array.Resize(ref modelSkinController.skins, modelSkinController.skins.Length + 1);
            modelSkinController.skins[modelSkinController.skins.Length - 1] = LoadoutAPI.CreateNewSkinDef(skinDefInfo);



            // BodyCatalog holds its own per-body skin arrays. After the resize, its entry still
            // points at the old array, so the new one is put in its place at this body's index.
            SkinDef[][] skins = Reflection.GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");
            skins[BodyCatalog.FindBodyIndex(bodyPrefab)] = modelSkinController.skins;
            // Writes the same array reference back into the private field.
            Reflection.SetFieldValue(typeof(BodyCatalog), "skins", skins);
        }
    }
}
