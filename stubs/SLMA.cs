// Stand-in for the SLMA modding library: its tables of the game's content, the five lists of
// edits it runs on each spawned unit and projectile, and the helpers the mod calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DM;
using Landfall.TABS;
using UnityEngine;

namespace SLMACtor
{
    public class SLMALoader
    {
        private static SLMALoader instance;
        public static Dictionary<string, Dictionary<string, object>> SDic;

        /// <summary>The first call fills SDic and hooks the game's spawn events.</summary>
        public static SLMALoader GetInstance()
        {
            if (instance == null)
            {
                instance = new SLMALoader();
                SDic = new Dictionary<string, Dictionary<string, object>>
                {
                    ["blueprints"] = Resources.FindObjectsOfTypeAll<UnitBlueprint>().DistinctBy(b => b.Entity.Name).ToDictionary(b => b.Entity.Name, b => (object)b),
                    ["materials"] = Resources.FindObjectsOfTypeAll<Material>().DistinctBy(m => m.name).ToDictionary(m => m.name, m => (object)m),
                };
                UnitBlueprint.UnitSpawned += GOSLMA.OnUnitSpawned;
                RangeWeapon.ProjectileSpawned += GOSLMA.OnProjectileSpawned;
            }
            return instance;
        }
    }

    public static class GOSLMA
    {
        public static List<Action<GameObject, Team, Unit, MeleeWeapon, RangeWeapon, LandfallContentDatabase>> EditWeapons = new();
        public static List<Action<GameObject, CharacterItem, PropItemData, Unit, int, LandfallContentDatabase>> EditClothes = new();
        public static List<Action<GameObject, int, Unit, LandfallContentDatabase>> EditCombatMoves = new();
        public static List<Action<Unit, LandfallContentDatabase>> CodeAfterSpawn = new();
        public static List<Action<GameObject, ProjectileHit, Unit, LandfallContentDatabase>> EditProjectiles = new();

        internal static void OnUnitSpawned(Unit unit)
        {
            LandfallContentDatabase db = ContentDatabase.Instance().LandfallContentDatabase;
            foreach (GameObject weapon in unit.weapons)
                foreach (var edit in EditWeapons)
                    edit(weapon, unit.team, unit, weapon.GetComponent<MeleeWeapon>(), weapon.GetComponent<RangeWeapon>(), db);
            for (int i = 0; i < unit.props.Count; i++)
                foreach (var edit in EditClothes)
                    edit(unit.props[i], unit.props[i].GetComponent<CharacterItem>(), unit.unitBlueprint.propData[i], unit, i, db);
            for (int i = 0; i < unit.moves.Count; i++)
                foreach (var edit in EditCombatMoves)
                    edit(unit.moves[i], i, unit, db);
            foreach (var edit in CodeAfterSpawn)
                edit(unit, db);
        }

        internal static void OnProjectileSpawned(GameObject projectile, Unit unit)
        {
            foreach (var edit in EditProjectiles)
                edit(projectile, projectile.GetComponent<ProjectileHit>(), unit, ContentDatabase.Instance().LandfallContentDatabase);
        }
    }

    public static class SLMATool
    {
        public static void UnitCost(UnitBlueprint blueprint, int cost) => blueprint.cost = cost;
    }

    public class SLMA
    {
        public static SLMA s = new SLMA();

        /// <summary>Sets the named field, public or not, by reflection.</summary>
        public void SetField(object target, string fieldName, object value) =>
            target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
