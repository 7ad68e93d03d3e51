/*
 * Starts the plug-in once, through the Started class's static constructor, and records whether
 * SLMA's table existed before the game's locator came up. The tests then check what the start left
 * behind: one entry in each of SLMA's five edit lists, renamed and retuned vanilla units, other
 * units left alone, and a throw when a vanilla key is missing. They also check the riders setter
 * and the mod's item registry. Parallel runs are turned off because the stubs keep static state
 * that every test shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using SLMACtor;
using STAWE;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The stand-ins keep static state, so the plug-in starts once per run, as the host starts it.</summary>
public static class Started
{
    public static readonly bool SlmaStartedBeforeLocator;

    /// <summary>
    /// Runs once, before the first use of Started, so every test sees the same started plug-in
    /// whichever test runs first.
    /// </summary>
    static Started()
    {
        Host.CreateContent();
        Host.LoadPlugin();
        // Read between LoadPlugin and RunGame. At this point the plug-in has had one frame, but
        // the ServiceLocator does not exist yet.
        SlmaStartedBeforeLocator = SLMALoader.SDic != null;
        Host.RunGame();
    }

    public static UnitBlueprint Blueprint(string key) => Host.Blueprint(key);
}

public class StartTests
{
    [Fact]
    public void StartWaitsForTheGameThenAddsTheFiveEditsOnce()
    {
        Assert.False(Started.SlmaStartedBeforeLocator);
        // Single() fails if a list holds no entry or two, so this also proves each edit was added
        // only once.
        Assert.Equal(new[] { "EditWeapons", "EditClothes", "EditCombatMoves", "CodeAfterSpawn", "EditProjectiles" },
            new Delegate[] { GOSLMA.EditWeapons.Single(), GOSLMA.EditClothes.Single(), GOSLMA.EditCombatMoves.Single(), GOSLMA.CodeAfterSpawn.Single(), GOSLMA.EditProjectiles.Single() }
                .Select(edit => edit.Method.Name));
    }

    [Fact]
    public void RebalanceRenamesAndRetunesTheSixteenUnits()
    {
        Assert.All(Host.VanillaKeys, key => Assert.NotEqual(key, Started.Blueprint(key).Name));
        UnitBlueprint shogun = Started.Blueprint("UNIT_SECRET_SHOGUN"), queen = Started.Blueprint("UNIT_PIRATE_PIRATEQUEEN");
        Assert.Equal(("幕府将军", 1080f, 3500, true), (shogun.Name, shogun.health, shogun.cost, shogun.holdinigWithTwoHands));
        Assert.Equal((950f, 2000, 0.85f, 0.9f), (queen.health, queen.cost, queen.damageMultiplier, queen.attackSpeedMultiplier));
    }

    [Fact]
    public void RebalanceLeavesOtherUnitsAlone()
    {
        UnitBlueprint a1 = Started.Blueprint("a1");
        Assert.Equal(("a1", 100f, 0, 1f, 1f, false), (a1.Name, a1.health, a1.cost, a1.damageMultiplier, a1.attackSpeedMultiplier, a1.holdinigWithTwoHands));
    }

    [Fact]
    public void RebalanceThrowsWhenAVanillaKeyIsMissing()
    {
        UnitBlueprint a1 = Started.Blueprint("a1");
        Dictionary<string, object> blueprints = SLMALoader.SDic["blueprints"];
        // The removed entry is put back in finally because the table is shared by every test in
        // the run.
        blueprints.Remove("UNIT_FANTASYGOOD_GOOD_CLERIC", out object cleric);
        try
        {
            // Removing only the cleric's key is enough for EditBlueprint to throw, even when it is
            // given a unit that is not vanilla.
            Assert.Throws<KeyNotFoundException>(() => UManager.EditBlueprint(a1, null));
        }
        finally
        {
            blueprints["UNIT_FANTASYGOOD_GOOD_CLERIC"] = cleric;
        }
    }

    [Fact]
    public void SetRidersSetsTheRidersField()
    {
        UnitBlueprint mammoth = Started.Blueprint("UNIT_TRIBAL_MAMMOTH");
        var riders = new[] { Started.Blueprint("UNIT_MEDIEVAL_KNIGHT") };
        UManager.SetRiders(mammoth, riders);
        // Assert.Same shows that the very array passed in is stored, not a copy.
        Assert.Same(riders, mammoth.Riders);
    }

    [Fact]
    public void ItemRegistryIsOneInstanceThatFindsItemsByName()
    {
        MyModItems registry = MyModItems.GetInstance();
        Item sword = new GameObject("Sword").AddComponent<Item>();
        sword.name = "sword";
        registry.AddItem(sword);
        Assert.Same(registry, MyModItems.GetInstance());
        Assert.Same(sword, MyModItems.GetInstance().GetItem("sword"));
    }

    [Fact]
    public void ItemRegistryRejectsARepeatedNameAndAnswersNullForAnUnknownOne()
    {
        MyModItems registry = MyModItems.GetInstance();
        // "shield" is added by no other test. The registry is one instance for the whole run, and
        // a second add of the same name throws.
        registry.AddItem(new Item { name = "shield" });
        Assert.Throws<ArgumentException>(() => registry.AddItem(new Item { name = "shield" }));
        Assert.Null(registry.GetItem("never added"));
    }
}
