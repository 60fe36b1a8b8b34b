/*
 * Adds Venusaur to a GameObject, runs the survivor catalog's init, then prints each Mage body skin
 * with its icon, first mesh replacement and first material.
 */
#:project ../src/Moira
using System;
using Moira;
using RoR2;
using UnityEngine;

new GameObject("BepInEx").AddComponent<Venusaur>();
SurvivorCatalog.Init();
GameObject mage = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Mage).bodyPrefab;
foreach (SkinDef skin in BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(mage)))
{
    SkinDef.MeshReplacement? mesh = skin.meshReplacements?[0];
    Console.WriteLine($"{skin}: icon {skin.icon}, mesh {mesh?.mesh} on {mesh?.renderer.gameObject}, material {skin.rendererInfos?[0].defaultMaterial}");
}
