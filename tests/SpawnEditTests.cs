/*
 * Checks that each of SLMA's five edit lists changes the right part of a unit spawned from the
 * started plug-in's blueprints, and that units with other names keep their parts. Every spawn goes
 * through Started, whose static constructor starts the plug-in once for the run. Fire spawns
 * projectiles and so raises the event that runs the projectile edits.
 */
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.AI.Blocks;
using UnityEngine;
using Xunit;

public class SpawnEditTests
{
    private static Unit Spawn(string name) => Started.Blueprint(name).Spawn(Team.Red);

    private static GameObject[] Fire(Unit unit) => unit.weapons[0].GetComponent<RangeWeapon>().Fire();

    private static string[] Materials(GameObject part) => part.GetComponent<MeshRenderer>().materials.Select(m => m.name).ToArray();

    [Fact]
    public void WeaponEditGlowsRedAndFiresThreeWithASpreadOf12()
    {
        Unit unit = Spawn("a1");
        Assert.Equal(new[] { "Glow_Neon_Red_212484" }, Materials(unit.weapons[0]));
        // The Host's bow keeps the default of one object per shot, so a count of three shows the
        // weapon edit changed the spawned copy.
        Assert.Equal(3, Fire(unit).Length);
        Assert.Equal(12f, unit.weapons[0].GetComponent<RangeWeapon>().spread);
    }

    [Fact]
    public void ClothesEditLeavesOneGreenMaterial()
    {
        Assert.Equal(new[] { "Glow_Neon_Green_143734" }, Materials(Spawn("unit name").props[0]));
    }

    [Fact]
    public void ProjectileEditTriplesTheScale()
    {
        Assert.Equal(new Vector3(3f, 3f, 3f), Fire(Spawn("unit name")).Single().transform.localScale);
    }

    [Fact]
    public void CombatMoveEditGivesTheDodgeANewCurve()
    {
        AnimationCurve curve = Spawn("unit name").moves[0].GetComponent<DodgeMove>().moves[0].forceCurve;
        Assert.Equal(new[] { 0f, 1f, 2f, 6f, 8f }, curve.keys.Select(k => k.time));
    }

    [Fact]
    public void AfterSpawnEditDoublesTheHead()
    {
        Assert.Equal(new Vector3(2f, 2f, 2f), Spawn("unit name").data.head.localScale);
    }

    [Fact]
    public void UnitsWithOtherNamesKeepTheirParts()
    {
        // Both units are spawned from the same bow, hat and dodge prefabs, so the checks below
        // show the edits reached only the copies of "unit name".
        Unit unitName = Spawn("unit name"), a1 = Spawn("a1");
        Assert.Equal(new[] { "Wood" }, Materials(unitName.weapons[0]));
        Assert.Equal(new[] { "Felt", "Feather" }, Materials(a1.props[0]));
        Assert.All(Fire(a1), shot => Assert.Equal(new Vector3(1f, 1f, 1f), shot.transform.localScale));
        Assert.Null(a1.moves[0].GetComponent<DodgeMove>().moves[0].forceCurve);
        Assert.Equal(new Vector3(1f, 1f, 1f), a1.data.head.localScale);
    }

    [Fact]
    public void AMoveWithoutADodgeMoveIsLeftAlone()
    {
        string name = Started.Blueprint("unit name").Name;
        // This blueprint has the same name as the edited unit, but its only move is a bare object.
        // Spawning it must not throw, and no DodgeMove appears on the copy.
        var blueprint = new UnitBlueprint { Entity = { Name = name }, moves = new[] { new GameObject("Punch") } };
        Assert.Null(blueprint.Spawn(Team.Blue).moves[0].GetComponentInChildren<DodgeMove>());
    }
}
