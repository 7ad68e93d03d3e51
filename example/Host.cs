// The host's part, which the game and BepInEx do for a player: the game's content, the loader's
// step that starts the plug-in, and the frames that the engine would run.
using System.Threading;
using BepInEx;
using Landfall.TABS;
using Landfall.TABS.AI.Blocks;
using SLMACtor;
using STAWE;
using UnityEngine;

public static class Host
{
    /// <summary>The keys of the vanilla units that UManager.EditBlueprint looks up.</summary>
    public static readonly string[] VanillaKeys =
    {
        "UNIT_SECRET_SHOGUN", "UNIT_SECRET_REDJADE", "UNIT_PIRATE_PIRATEQUEEN", "UNIT_SECRET_BLACKBEARD",
        "UNIT_LEGACY_LEG_SUPERBOXER", "UNIT_LEGACY_LEG_SUPERPEASANT", "UNIT_ANCIENT_ZEUS", "UNIT_ANCIENT_MINOTAUR",
        "UNIT_TRIBAL_MAMMOTH", "UNIT_TRIBAL_THROWER_BOULDER", "UNIT_FANTASYEVIL_FANTASYASSASSIN", "UNIT_MEDIEVAL_KNIGHT",
        "UNIT_SECRET_ULLR", "UNIT_SECRET_ARTEMIS", "UNIT_FANTASYEVIL_WARGLAIVE", "UNIT_FANTASYGOOD_GOOD_CLERIC",
    };

    /// <summary>
    /// As the game would: blank materials, the vanilla units named by their keys, and "a1" and
    /// "unit name", each with a bow that shoots arrows, a hat with two material slots and a dodge.
    /// </summary>
    public static void CreateContent()
    {
        new Material("Glow_Neon_Green_143734");
        new Material("Glow_Neon_Red_212484");
        foreach (string key in VanillaKeys)
            new UnitBlueprint { Entity = { Name = key } };
        var arrow = new GameObject("Arrow");
        arrow.AddComponent<ProjectileHit>();
        var bow = new GameObject("Bow");
        bow.AddComponent<MeshRenderer>().materials = new[] { new Material("Wood") };
        bow.AddComponent<RangeWeapon>().ObjectToSpawn = arrow;
        var hat = new GameObject("Hat");
        hat.AddComponent<CharacterItem>();
        hat.AddComponent<MeshRenderer>().materials = new[] { new Material("Felt"), new Material("Feather") };
        var dodge = new GameObject("Dodge");
        dodge.AddComponent<DodgeMove>().moves = new DodgeMove.Move[1];
        foreach (string name in new[] { "a1", "unit name" })
            new UnitBlueprint { Entity = { Name = name }, RightWeapon = bow, props = new[] { hat }, propData = new[] { new PropItemData() }, moves = new[] { dodge } };
    }

    /// <summary>A unit of the game by its vanilla key, from SLMA's table.</summary>
    public static UnitBlueprint Blueprint(string key) => (UnitBlueprint)SLMALoader.SDic["blueprints"][key];

    /// <summary>As BepInEx would: starts the mod's plug-in, then one frame runs.</summary>
    public static void LoadPlugin()
    {
        PluginLoader.Load(typeof(UManager).Assembly);
        MonoBehaviour.RunFrame();
    }

    /// <summary>The game creates its ServiceLocator; frames run until no coroutine runs.</summary>
    public static void RunGame()
    {
        new GameObject("Game").AddComponent<ServiceLocator>();
        while (MonoBehaviour.RunFrame())
            Thread.Sleep(10);
    }
}
