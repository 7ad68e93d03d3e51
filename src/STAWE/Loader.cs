/*
 * A BepInEx plugin waits in a coroutine until the game's ServiceLocator object and save-loader
 * service both exist. It then hands the Landfall content database to UManager, applies Harmony
 * patches under UManager's mod name and adds UManager's five callbacks to GOSLMA's hook lists.
 * Finally it passes each loaded UnitBlueprint to UManager.EditBlueprint once and logs a completion
 * message.
 */
using BepInEx;
using DM;
using HarmonyLib;
using Landfall.TABS;
using Landfall.TABS.AI.Blocks;
using Landfall.TABS.Configuration;
using Landfall.TABS.UI;
using SLMACtor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;

namespace STAWE
{
    [BepInPlugin("SW","SW","1.0.0")]
    class Loader : BaseUnityPlugin
    {

        private void Awake()
        {
            // The coroutine is started by its name, so this string must keep matching the method
            // name below; if the method is renamed, none of the loading runs.
            StartCoroutine("call");
        }

        private IEnumerator call()
        {
            yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);
            // This is a real-time wait, so it still lasts 0.3 seconds when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(0.3f);
            // This runs before EditBlueprint and the registered callbacks, all of which read
            // SLMALoader.SDic.
            SLMALoader.GetInstance();
            var db = ContentDatabase.Instance().LandfallContentDatabase;
            UManager.Init(db);
            new Harmony(UManager.modname).PatchAll();
            GOSLMA.EditWeapons.Add(UManager.EditWeapons);
            GOSLMA.EditClothes.Add(UManager.EditClothes);
            GOSLMA.EditCombatMoves.Add(UManager.EditCombatMoves);
            GOSLMA.CodeAfterSpawn.Add(UManager.CodeAfterSpawn);
            GOSLMA.EditProjectiles.Add(UManager.EditProjectiles);
            // FindObjectsOfTypeAll also returns inactive and asset objects, so blueprints that
            // have not been placed in a scene are edited too.
            foreach (UnitBlueprint unit in Resources.FindObjectsOfTypeAll<UnitBlueprint>())
                UManager.EditBlueprint(unit, db);
            Debug.Log("Loaded " + UManager.modname + " Successfully");
            Debug.Log(UManager.modname + "is made in SFT by NorriRo");
            Debug.Log(UManager.modder + "wished you a pleasant trip");
        }

    }
}
