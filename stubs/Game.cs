// Stand-in for the game that loads the mod: its services, content database and units, which
// spawn with their weapons, clothes and combat moves; there is no battle and no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.Configuration;
using UnityEngine;

namespace Landfall.TABS
{
    public class ServiceLocator : MonoBehaviour
    {
        private static readonly List<object> services = new();

        // When the game creates its locator, it registers the game's services.
        private void Awake() => services.Add(new SaveLoader());

        public static T GetService<T>() => services.OfType<T>().FirstOrDefault();
    }

    public class LandfallContentDatabase { }

    public class DatabaseEntity
    {
        public string Name;
    }

    public enum Team { Red, Blue }

    public class UnitBlueprint : ScriptableObject
    {
        public static event Action<Unit> UnitSpawned;

        public DatabaseEntity Entity = new DatabaseEntity();
        public string Name => Entity.Name;
        public bool holdinigWithTwoHands;
        public float health = 100f;
        public float damageMultiplier = 1f;
        public float attackSpeedMultiplier = 1f;
        public int cost;
        public UnitBlueprint[] Riders;
        public GameObject RightWeapon;
        public GameObject[] props = new GameObject[0];
        public PropItemData[] propData = new PropItemData[0];
        public GameObject[] moves = new GameObject[0];

        public Unit Spawn(Team team)
        {
            var unit = new GameObject(Name).AddComponent<Unit>();
            unit.unitBlueprint = this;
            unit.team = team;
            unit.data = new UnitData { head = new GameObject("Head").transform };
            unit.data.head.SetParent(unit.transform);
            if (RightWeapon)
                unit.weapons.Add(SpawnPart(RightWeapon, unit));
            unit.props.AddRange(props.Select(p => SpawnPart(p, unit)));
            unit.moves.AddRange(moves.Select(m => SpawnPart(m, unit)));
            UnitSpawned?.Invoke(unit);
            return unit;
        }

        private static GameObject SpawnPart(GameObject prefab, Unit unit)
        {
            GameObject part = UnityEngine.Object.Instantiate(prefab);
            part.transform.SetParent(unit.transform);
            part.GetComponent<RangeWeapon>()?.unit = unit;
            return part;
        }
    }

    public class UnitData
    {
        public Transform head;
    }

    public class Unit : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
        public Team team;
        public UnitData data;
        public List<GameObject> weapons = new();
        public List<GameObject> props = new();
        public List<GameObject> moves = new();
    }

    public class MeleeWeapon : MonoBehaviour { }

    public class RangeWeapon : MonoBehaviour
    {
        public static event Action<GameObject, Unit> ProjectileSpawned;

        public int numberOfObjects = 1;
        public float spread;
        public GameObject ObjectToSpawn;
        public Unit unit;

        /// <summary>Spawns numberOfObjects copies of the projectile.</summary>
        public GameObject[] Fire()
        {
            var shot = new GameObject[numberOfObjects];
            for (int i = 0; i < shot.Length; i++)
            {
                shot[i] = UnityEngine.Object.Instantiate(ObjectToSpawn);
                ProjectileSpawned?.Invoke(shot[i], unit);
            }
            return shot;
        }
    }

    public class ProjectileHit : MonoBehaviour { }

    public class CharacterItem : MonoBehaviour { }

    public class PropItemData { }
}

namespace Landfall.TABS.AI.Blocks
{
    public class DodgeMove : MonoBehaviour
    {
        public Move[] moves = new Move[0];

        public struct Move
        {
            public AnimationCurve forceCurve;
        }
    }
}

namespace Landfall.TABS.Configuration
{
    public interface ISaveLoaderService { }

    public class SaveLoader : ISaveLoaderService { }
}

namespace DM
{
    public class ContentDatabase
    {
        private static readonly ContentDatabase instance = new ContentDatabase();
        public LandfallContentDatabase LandfallContentDatabase = new LandfallContentDatabase();

        public static ContentDatabase Instance() => instance;
    }
}

// Namespaces the mod imports that hold nothing it uses.
namespace Landfall.TABS.UI { internal class Marker { } }
namespace Landfall.TABS.GameState { internal class Marker { } }
namespace Landfall.TABS.Gamemode { internal class Marker { } }
namespace Landfall.TABS.AI.Compat { internal class Marker { } }
