/*
 * Holds the mod's balance changes and the callbacks registered with GOSLMA. EditBlueprint finds
 * specific unit blueprints by comparing each blueprint's Name with the Name of a blueprint stored
 * under a key in SLMALoader.SDic["blueprints"]. For each match it rewrites the display name,
 * health, cost and damage or attack-speed multipliers. The other Edit methods and CodeAfterSpawn
 * run for spawned units. Each compares the unit blueprint's Entity.Name with a fixed string, then
 * changes clothing materials, projectile scale, a dodge force curve, head scale, or weapon
 * material and ranged settings.
 */
using System;
using System.Collections.Generic;
using Landfall.TABS;
using UnityEngine;
using Landfall.TABS.GameState;
using HarmonyLib;
using Landfall.TABS.AI.Blocks;
using Landfall.TABS.Gamemode;
using Landfall.TABS.AI.Compat;
using Landfall.TABS.Configuration;
using System.Security.Policy;
using Landfall.TABS.UI;
using SLMACtor;
using DM;

namespace STAWE
{
    public static class UManager
    {
        /// <summary>
        /// The mod name is used as the Harmony patch ID and in Loader's log lines.
        /// </summary>
        public static String modname = "调整";
        public static string modder = "Mirilin";
        private static String com = null;

        public static void SetRiders(UnitBlueprint me, UnitBlueprint[] riders)
        {
            SLMA.s.SetField(me, "Riders", riders);
        }

        /// <summary>
        /// Loader calls this once for each blueprint. Every if below is tested independently. A key
        /// missing from SDic throws KeyNotFoundException. A stored value that is not a
        /// UnitBlueprint turns the as-cast into null, and reading its Name then throws. Health is
        /// set to an absolute value, but the multipliers are scaled. Running this twice on the same
        /// blueprint leaves health unchanged but compounds the multipliers; for example, 1.25
        /// applied twice gives 1.5625.
        /// </summary>
        public static void EditBlueprint(UnitBlueprint unit, LandfallContentDatabase db)
        {
            // The SDic cast and lookup are repeated in every condition. Adding a unit means
            // copying this pattern with its own key.
            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_SECRET_SHOGUN"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "幕府将军";
                unit.holdinigWithTwoHands = true;
                unit.health = 1080f;
                SLMATool.UnitCost(unit, 3500);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_SECRET_REDJADE"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "梁红玉";
                unit.health = 1700f;
                SLMATool.UnitCost(unit, 3500);
                // This multiplies whatever multiplier the blueprint already has; a starting value
                // of 1 becomes 1.25.
                unit.damageMultiplier *= 1.25f;
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_PIRATE_PIRATEQUEEN"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "海盗女皇";
                unit.health = 950f;
                SLMATool.UnitCost(unit, 2000);
                unit.damageMultiplier *= 0.85f;
                unit.attackSpeedMultiplier *= 0.9f;
            }

            // No health is assigned here, so this blueprint keeps its existing health.
            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_SECRET_BLACKBEARD"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "黑胡子";
                SLMATool.UnitCost(unit, 3000);
                unit.damageMultiplier *= 0.85f;
                unit.attackSpeedMultiplier *= 1.1f;
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_LEGACY_LEG_SUPERBOXER"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "超级拳击手";
                unit.health = 6312f;
                unit.damageMultiplier *= 1.3f;
                SLMATool.UnitCost(unit, 10000);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_LEGACY_LEG_SUPERPEASANT"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "超级农民";
                unit.damageMultiplier *= 3f;
                // Health becomes 500000 and the cost argument is 9999999, both far above the other
                // entries.
                unit.health = 500000f;
                SLMATool.UnitCost(unit, 9999999);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_ANCIENT_ZEUS"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "宙斯";
                unit.damageMultiplier *= 3f;
                unit.health = 500f;
                SLMATool.UnitCost(unit, 2000);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_ANCIENT_MINOTAUR"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "牛头怪";
                unit.damageMultiplier *= 1.2f;
                unit.health = 1600f;
                SLMATool.UnitCost(unit, 1800);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_TRIBAL_MAMMOTH"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "猛犸象";
                unit.damageMultiplier *= 2f;
                unit.health = 3800f;
                SLMATool.UnitCost(unit, 2500);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_TRIBAL_THROWER_BOULDER"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "投石人";
                unit.damageMultiplier *= 1.2f;
                unit.health = 200f;
                SLMATool.UnitCost(unit, 200);
                // Attack speed is scaled by 2.2 on top of the 1.2 damage scaling, while cost drops
                // to 200.
                unit.attackSpeedMultiplier *= 2.2f;
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_FANTASYEVIL_FANTASYASSASSIN"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "时光术士";
                unit.damageMultiplier *= 2f;
                unit.health = 1040f;
                SLMATool.UnitCost(unit, 3000);
                unit.attackSpeedMultiplier *= 1.5f;
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_MEDIEVAL_KNIGHT"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "骑士";
                unit.damageMultiplier *= 1.5f;
                unit.health = 615f;
                SLMATool.UnitCost(unit, 700);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_SECRET_ULLR"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "乌勒尔";
                unit.damageMultiplier *= 2.5f;
                unit.attackSpeedMultiplier *= 2f;
                unit.health = 800f;
                SLMATool.UnitCost(unit, 3000);
            }

            // Health is left as it was; only the damage scaling and cost take effect.
            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_SECRET_ARTEMIS"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "阿耳忒弥斯";
                unit.damageMultiplier *= 2.2f;
                unit.attackSpeedMultiplier *= 1f;
                SLMATool.UnitCost(unit, 5500);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_FANTASYEVIL_WARGLAIVE"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "死亡使者";
                unit.damageMultiplier *= 1.5f;
                unit.attackSpeedMultiplier *= 1.25f;
                SLMATool.UnitCost(unit, 2000);
            }

            if (unit.Name == (((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["blueprints"]["UNIT_FANTASYGOOD_GOOD_CLERIC"] as UnitBlueprint).Name)
            {
                unit.Entity.Name = "正义圣骑士";
                unit.damageMultiplier *= 1.5f;
                unit.attackSpeedMultiplier *= 1.25f;
                unit.health = 850f;
                SLMATool.UnitCost(unit, 800);
            }
        }

        /// <summary>
        /// Called for each clothing piece of a spawned unit. It logs "Hey" on every call, whether
        /// or not the name matches.
        /// </summary>
        public static void EditClothes(GameObject cloth, CharacterItem item, PropItemData data, Unit unit, int index, LandfallContentDatabase db)
        {
            Debug.Log("Hey");
            if (unit.unitBlueprint.Entity.Name == "unit name")
            {
                foreach (Renderer renderer in cloth.GetComponentsInChildren<Renderer>())
                {
                    // The whole materials array is replaced by a one-element array, so a renderer
                    // with several material slots keeps only this single material.
                    renderer.materials = new Material[] { ((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["materials"]["Glow_Neon_Green_143734"] as Material };
                }
            }
        }

        /// <summary>
        /// Called for each projectile a unit fires. On a match, each scale axis is tripled relative
        /// to its current value; for example, (1,1,1) becomes (3,3,3).
        /// </summary>
        public static void EditProjectiles(GameObject proj, ProjectileHit projhit, Unit unit, LandfallContentDatabase db)
        {
            if (unit.unitBlueprint.Entity.Name == "unit name")
                proj.transform.localScale *= 3;
        }

        public static void EditCombatMoves(GameObject move, int index, Unit unit, LandfallContentDatabase db)
        {
            if (unit.unitBlueprint.Entity.Name == "unit name")
            {
                // The null check protects only the DodgeMove lookup. moves[0] still needs at least
                // one entry, and an empty array throws IndexOutOfRangeException.
                if (move.GetComponentInChildren<DodgeMove>())
                    move.GetComponentInChildren<DodgeMove>().moves[0].forceCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, -2f), new Keyframe(2f, 5f), new Keyframe(6f, -16f), new Keyframe(8f, 0f));
            }
        }

        /// <summary>
        /// Runs once per unit after it spawns. A match doubles the head transform's current local
        /// scale.
        /// </summary>
        public static void CodeAfterSpawn(Unit unit, LandfallContentDatabase db)
        {
            if (unit.unitBlueprint.Entity.Name == "unit name")
                unit.data.head.localScale *= 2;
        }

        /// <summary>
        /// Loader calls this with the content database before Harmony patching.
        /// </summary>
        public static void Init(LandfallContentDatabase db)
        {
        }

        /// <summary>
        /// range is null for a melee-only weapon, which then only gets the material.
        /// </summary>
        public static void EditWeapons(GameObject weapon, Team team, Unit unit, MeleeWeapon melee, RangeWeapon range, LandfallContentDatabase db)
        {
            // Logs every weapon passed in, before the unit-name check.
            Debug.Log(weapon);
            if (unit.unitBlueprint.Entity.Name == "a1")
            {
                foreach (MeshRenderer renderer in weapon.GetComponentsInChildren<MeshRenderer>())
                {
                    renderer.materials = new Material[] { ((Dictionary<string, Dictionary<string, System.Object>>)SLMALoader.SDic)["materials"]["Glow_Neon_Red_212484"] as Material };
                }
                // Unity's object truth test is false both for null and for a destroyed
                // RangeWeapon.
                if (range)
                {
                    // Each shot now produces three objects spread by 12, replacing the weapon's
                    // previous values.
                    range.numberOfObjects = 3;
                    range.spread = 12;
                }
            }
        }
    }

}
