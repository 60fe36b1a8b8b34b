// Stands in for R2API: the parts that Venusaur calls.
using System;
using System.Reflection;
using RoR2;
using UnityEngine;

namespace R2API
{
    public static class PrefabAPI
    {
    }

    public static class SurvivorAPI
    {
    }

    public static class ResourcesAPI
    {
    }

    public class AssetBundleResourcesProvider
    {
        /// <summary>
        /// Ignores its prefix and bundle here, unlike R2API, whose provider serves loads under that
        /// prefix from the bundle.
        /// </summary>
        public AssetBundleResourcesProvider(string prefix, AssetBundle bundle)
        {
        }
    }

    public static class LoadoutAPI
    {
        public struct SkinDefInfo
        {
            public SkinDef[] BaseSkins;
            public Sprite Icon;
            public string Name, NameToken, UnlockableName;
            public GameObject RootObject;
            public CharacterModel.RendererInfo[] RendererInfos;
            public SkinDef.MeshReplacement[] MeshReplacements;
            public SkinDef.GameObjectActivation[] GameObjectActivations;
            public SkinDef.ProjectileGhostReplacement[] ProjectileGhostReplacements;
            public SkinDef.MinionSkinReplacement[] MinionSkinReplacements;
        }

        public static SkinDef CreateNewSkinDef(SkinDefInfo info)
        {
            SkinDef skinDef = new SkinDef();
            foreach (FieldInfo field in typeof(SkinDefInfo).GetFields())
            {
                typeof(SkinDef).GetField(char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1)).SetValue(skinDef, field.GetValue(info));
            }
            return skinDef;
        }
    }
}

namespace R2API.Utils
{
    public class R2APISubmoduleDependency : Attribute
    {
        public R2APISubmoduleDependency(params string[] submodules)
        {
        }
    }

    public static class Reflection
    {
        private const BindingFlags AnyStatic = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T GetFieldValue<T>(Type type, string fieldName) => (T)type.GetField(fieldName, AnyStatic).GetValue(null);

        public static void SetFieldValue(Type type, string fieldName, object value) => type.GetField(fieldName, AnyStatic).SetValue(null, value);
    }
}
