// The start: does the host's part with the stand-ins in stubs/, starts the plug-in and prints
// what it did.
using System;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.AI.Blocks;
using SLMACtor;
using STAWE;
using UnityEngine;

// Runs the host's three steps in order, so the content exists before the plug-in starts and the
// game's locator comes last. It then reads the results through SLMA's blueprint table: every
// unit's stats, the edits on a spawned "a1" and "unit name", a knight as the mammoth's rider, and
// a sword stored in and looked up from the mod's item registry.
Host.CreateContent();
Host.LoadPlugin();
Host.RunGame();

// The keys are the names the blueprints had when SLMA's table was built, so a renamed vanilla unit
// still prints under its vanilla key.
foreach (string key in SLMALoader.SDic["blueprints"].Keys)
{
    UnitBlueprint b = Host.Blueprint(key);
    Console.WriteLine($"{key}: {b.Name}, health {b.health}, cost {b.cost}, damage x{b.damageMultiplier}, attack speed x{b.attackSpeedMultiplier}, two hands {b.holdinigWithTwoHands}");
}

foreach (string name in new[] { "a1", "unit name" })
{
    Unit unit = Host.Blueprint(name).Spawn(Team.Red);
    RangeWeapon bow = unit.weapons[0].GetComponent<RangeWeapon>();
    GameObject[] shot = bow.Fire();
    // A dodge whose curve was never set prints as an empty list instead of failing on null.
    Keyframe[] keys = unit.moves[0].GetComponent<DodgeMove>().moves[0].forceCurve?.keys ?? [];
    Console.WriteLine($"{name}: weapon {Materials(unit.weapons[0])}, clothes {Materials(unit.props[0])}, shot of {shot.Length} at scale {shot[0].transform.localScale}, spread {bow.spread}");
    Console.WriteLine($"  dodge curve [{string.Join(" ", keys.Select(k => $"({k.time}, {k.value})"))}], head scale {unit.data.head.localScale}");
}

UnitBlueprint mammoth = Host.Blueprint("UNIT_TRIBAL_MAMMOTH");
UManager.SetRiders(mammoth, new[] { Host.Blueprint("UNIT_MEDIEVAL_KNIGHT") });
Console.WriteLine($"{mammoth.Name} riders: {string.Join(", ", mammoth.Riders.Select(r => r.Name))}");

Item sword = new GameObject("Sword").AddComponent<Item>();
sword.name = "sword";
sword.Kind = Item.kind.Weapon;
MyModItems.GetInstance().AddItem(sword);
Console.WriteLine($"GetItem(\"sword\"): {MyModItems.GetInstance().GetItem("sword")?.Kind}; GetItem(\"shield\"): {MyModItems.GetInstance().GetItem("shield")?.Kind.ToString() ?? "null"}");

static string Materials(GameObject part) => string.Join(" + ", part.GetComponent<MeshRenderer>().materials.Select(m => m.name));
