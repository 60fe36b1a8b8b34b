/*
 * Checks against the stubs that adding Venusaur and then initialising the survivor catalog appends
 * a skin to the Mage body, and that a second Venusaur keeps the first one's static asset bundle.
 */
#:package xunit.v3@4.0.3
#:project ../src/Moira
using System.Linq;
using Moira;
using RoR2;
using UnityEngine;
using Xunit;

public class VenusaurTests
{
    [Fact]
    public void InitGivesTheArtificerTheMoiraBansheeSkin()
    {
        new GameObject("BepInEx").AddComponent<Venusaur>();
        SurvivorCatalog.Init();
        GameObject mage = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Mage).bodyPrefab;
        SkinDef[] skins = BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(mage));
        // The new skin is expected after the stub's default skin at index 0, which it must use as
        // its only base.
        SkinDef skin = skins.Last();
        SkinDef.MeshReplacement mesh = skin.meshReplacements.Single();
        Assert.Equal("Moira Banshee", skin.name);
        Assert.Same(skins[0], skin.baseSkins.Single());
        Assert.Equal("portrait", skin.icon.name);
        Assert.Equal("moira", mesh.mesh.name);
        // Index 7 is the last of the eight MageRenderer children the BodyCatalog stub creates.
        Assert.Same(mage.GetComponentsInChildren<Renderer>(true)[7], mesh.renderer);
        Assert.Contains("_EmColor (0.6, 0.1, 1)", skin.rendererInfos.Single(info => info.renderer == mesh.renderer).defaultMaterial.ToString());
    }

    [Fact]
    public void AddedTwiceThePluginKeepsTheBundleThatItLoadedFirst()
    {
        new GameObject("BepInEx").AddComponent<Venusaur>();
        AssetBundle first = Venusaur.MainAssetBundle;
        new GameObject("BepInEx").AddComponent<Venusaur>();
        Assert.Same(first, Venusaur.MainAssetBundle);
    }
}
