/*
 * Exercises fluid gameplay from spawning to reactions. Each test builds a level from JSON object
 * descriptions, drives it through menu commands, forced contacts and Host.Wait, then asserts on
 * the objects, sounds and hero animator values that result. Creator assembles the JSON for a
 * FluidCreator, and Drops reads back the children the creator holds, so most tests run in the same
 * order: Level, Menu "Spawn", Drops, then Contact or Host.Wait. The cases cover drop lifetime,
 * water meeting lava or soap, electric water, gas and windows, key fires and extinguishers,
 * tag-triggered deletion and explosions, traps and big bubbles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitTestsFluids : UnitTests
{
    /// <summary>
    /// Builds one JSON object for a FluidCreator at (x, 5, 0) with 10 drops, range 1 and lifetime
    /// 2. In the $$$ raw literal only triple braces interpolate, so the JSON's own single and
    /// double braces pass through as text. The fields text is spliced after m_FluidLifeTime inside
    /// the same object, so a non-empty value must begin with a comma, as every caller's string
    /// does.
    /// </summary>
    private static string Creator(string name, string state, int x, string fields = "")
    {
        return $$$"""
            {"name": "{{{name}}}", "position": [{{{x}}}, 5, 0], "components": [{"type": "FluidCreator",
             "fields": {"m_FluidState": "{{{state}}}", "m_SpawnNum": 10, "m_SpawnRange": 1, "m_FluidLifeTime": 2 {{{fields}}} }}]}
            """;
    }

    private static GameObject[] Drops(string creator)
    {
        // Resolves the creator through Unit and gathers its direct children in index order. Drops
        // and the objects they turn into, such as stones and bubbles, are read back from here, so
        // anything else parented under the creator is counted too.
        Transform parent = Unit(creator).transform;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void AFluidCreatorFillsItsRangeWithDropsOfItsStateThatLiveItsLifeTime()
    {
        // Cloud gets m_SpawnWidth 4 and m_SpawnHeigh 2, and the gas checks below read these as
        // half extents around (10, 5): |x − 10| ≤ 2 and |y − 5| ≤ 1.
        Level(Creator("Pour", "Water", 0) + "," + Creator("Cloud", "Gas", 10, """, "m_GasType": "Blue", "m_SpawnWidth": 4, "m_SpawnHeigh": 2"""));
        Menu(Unit("Pour").GetComponent<FluidCreator>(), "Spawn");
        // Spawn is pressed twice on Pour, yet the count below is still 10, so a repeated Spawn
        // does not stack a second batch on the first.
        Menu(Unit("Pour").GetComponent<FluidCreator>(), "Spawn");
        Menu(Unit("Cloud").GetComponent<FluidCreator>(), "Spawn");

        GameObject[] water = Drops("Pour");
        Assert.Equal(10, water.Length);
        Assert.All(water, d => Assert.Equal(FluidUnit.State.Water, d.GetComponent<FluidUnit>().FluidType));
        // A range of 1 around the creator at (0, 5) bounds every water drop to a distance of 1.
        Assert.All(water, d => Assert.True(Vector2.Distance(d.transform.position, new Vector2(0, 5)) <= 1f));
        GameObject[] gas = Drops("Cloud");
        Assert.All(gas, d => Assert.Equal(FluidUnit.State.Gas, d.GetComponent<FluidUnit>().FluidType));
        Assert.All(gas, d => Assert.True(Mathf.Abs(d.transform.position.x - 10) <= 2f && Mathf.Abs(d.transform.position.y - 5) <= 1f));
        // The Blue gas type tints each gas drop's sprite exactly Color.blue.
        Assert.All(gas, d => Assert.Equal(Color.blue, d.GetComponent<SpriteRenderer>().color));
        // At least one gas drop lies more than 1 from x = 10, which only the width of 4 allows, so
        // the range of 1 does not place gas.
        Assert.Contains(gas, d => Mathf.Abs(d.transform.position.x - 10) > 1f);

        // 2.1 s passes the 2 s lifetime, so every Pour drop is gone by the next check; Cloud is
        // emptied through the Clear command.
        Host.Wait(2.1f);
        Assert.Empty(Drops("Pour"));
        Menu(Unit("Cloud").GetComponent<FluidCreator>(), "Clear");
        Assert.Empty(Drops("Cloud"));
    }

    [Fact]
    public void WaterAndLavaMeetAsSteamAndStonesAndSoapTurnsWaterToBubbles()
    {
        // The soap object carries only a collider and the Soap tag, which is what the water reacts
        // to.
        Level(Creator("Pour", "Water", 0) + "," + Creator("Flow", "Lava", 4) + """
            , {"name": "Soap", "tag": "Soap", "components": [{"type": "BoxCollider2D"}]}
            """);
        Menu(Unit("Pour").GetComponent<FluidCreator>(), "Spawn");
        Menu(Unit("Flow").GetComponent<FluidCreator>(), "Spawn");
        GameObject[] water = Drops("Pour");
        GameObject lava = Drops("Flow")[0];
        // The lava's position is saved first, because the contact destroys the lava and the stones
        // are checked against this spot.
        Vector3 where = lava.transform.position;

        Contact(water[0], lava);
        // Destroyed Unity objects compare equal to null through UnityEngine.Object's overloaded
        // ==, which is why plain == is used on the held references.
        Assert.True(water[0] == null && lava == null);
        Assert.NotNull(GameObject.Find("yanwu(Clone)"));
        Assert.Contains("Common:chiiiii", Common.PlayedSounds);
        // Exactly two Stone clones must end up under Flow, each within 0.1 of where the lava drop
        // was.
        Assert.Equal(2, Drops("Flow").Count(d => d.name == "Stone(Clone)" && Vector2.Distance(d.transform.position, where) < 0.1f));

        // The nine remaining drops each touch the soap. None stays water, and between 1 and 8
        // bubbles are accepted, so not every drop is guaranteed its own bubble.
        foreach (GameObject drop in water.Skip(1))
        {
            Contact(drop, Unit("Soap"));
        }
        Assert.Empty(Drops("Pour").Where(d => d.name == "Water(Clone)"));
        int bubbles = Drops("Pour").Count(d => d.name == "Bubble(Clone)");
        Assert.InRange(bubbles, 1, 8);
        Assert.Contains("Common:bubble", Common.PlayedSounds);

        // A bubble drifts slowly: its speed is capped, its gravity eases into a small range.
        Rigidbody2D bubble = Drops("Pour").First(d => d.name == "Bubble(Clone)").GetComponent<Rigidbody2D>();
        // The bubble is pushed at speed 5 and must be back at or under 1 within a second; the 0.01
        // slack absorbs float rounding.
        bubble.velocity = new Vector2(5, 0);
        Host.Wait(1f);
        Assert.True(bubble.velocity.magnitude <= 1.01f);
        Assert.InRange(bubble.gravityScale, -0.05f, 0.05f);
    }

    [Fact]
    public void ElectricityChargesWaterThatChargesTheWaterItTouchesAndKillsTheHero()
    {
        // The Cable's effect child starts inactive, and the Zone is a trigger carrying a
        // ReactivityTrigger.
        Level(Creator("Pour", "Water", 0) + """
            , {"name": "Cable", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}, {"type": "ElectricUnit"}],
               "children": [{"name": "effect", "active": false}]}
            , {"name": "Zone", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}, {"type": "ReactivityTrigger"}]}
            """);
        Menu(Unit("Pour").GetComponent<FluidCreator>(), "Spawn");
        GameObject[] water = Drops("Pour");
        // The hero touches the reactivity zone first, so it is inside that zone when the cable
        // charges the water and the Haipa emoji is checked.
        Contact(Unit("Zone"), Hero.gameObject);

        // Charging water[0] activates its Electric child and the cable's effect child, and plays
        // the electric sound.
        Contact(Unit("Cable"), water[0]);
        Assert.True(water[0].GetComponent<FluidUnit>().IsElectric);
        Assert.True(water[0].transform.Find("Electric").gameObject.activeSelf);
        Assert.NotNull(Unit("Cable/effect"));
        Assert.Equal("Common:electric", Common.LastSoundEffect);
        Assert.Equal((float)PlayerController.EEmojiType.Haipa, Observe.Float(HeroAnimator, "emojiType"));

        // Charge passes only by contact: water[1] touches the charged water[0] and becomes
        // electric, while water[2], touched by neither, stays plain.
        Contact(water[1], water[0]);
        Assert.True(water[1].GetComponent<FluidUnit>().IsElectric);
        Assert.False(water[2].GetComponent<FluidUnit>().IsElectric);

        // The hero is killed by the drop's Electric child rather than by the drop itself, which
        // ends the level with the Elect finish type.
        Contact(water[1].transform.Find("Electric").gameObject, Hero.gameObject);
        Assert.Equal((float)PlayerController.EFinishType.Elect, Observe.Float(HeroAnimator, "finishType"));
    }

    [Fact]
    public void AWindowPullsTheGasInAndTakesItAwayWhileGasKillsTheHero()
    {
        // Both gas objects are built directly as FluidUnits in the Gas state, with m_Rigidbody
        // pointing at their own bodies, so no creator is involved.
        Level("""
            {"name": "Window", "position": [5, 0, 0], "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}, {"type": "WindowUnit"}]}
            , {"name": "Gas1", "tag": "Gas", "position": [2, 3, 0], "components": [{"type": "Rigidbody2D"}, {"type": "CircleCollider2D"}, {"type": "FluidUnit", "fields": {"m_CurrentState": "Gas", "m_Rigidbody": "./Root/Gas1"}}]}
            , {"name": "Gas2", "tag": "Gas", "position": [0, 2, 0], "components": [{"type": "Rigidbody2D"}, {"type": "CircleCollider2D"}, {"type": "FluidUnit", "fields": {"m_CurrentState": "Gas", "m_Rigidbody": "./Root/Gas2"}}]}
            """);
        Host.Wait(0.5f);
        // Gas1 sits at (2, 3) and the window at (5, 0), so a pull toward the window gives a
        // positive x and a negative y velocity after half a second.
        Vector2 pull = Unit("Gas1").GetComponent<Rigidbody2D>().velocity;
        Assert.True(pull.x > 0f && pull.y < 0f);

        Contact(Unit("Window"), Unit("Gas1"));
        Assert.Null(Unit("Gas1"));

        // Touching the hero, gas ends the level with the Gas finish type and the MCdie3 sound.
        Contact(Unit("Gas2"), Hero.gameObject);
        Assert.Equal((float)PlayerController.EFinishType.Gas, Observe.Float(HeroAnimator, "finishType"));
        Assert.Equal("Common:MCdie3", Common.LastSoundEffect);
    }

    [Fact]
    public void AKeyFireGoesOutOnTheFifteenthWaterHitAndTheLevelIsWon()
    {
        // m_SpawnNum 15 comes after the default 10 in the same object, and the test relies on the
        // later key so that fifteen drops exist.
        Level(Creator("Pour", "Water", 0, """, "m_SpawnNum": 15""") + """
            , {"name": "Fire", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}, {"type": "FireUnit", "fields": {"IsKey": true}}]}
            , {"name": "Stick", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """);
        Menu(Unit("Pour").GetComponent<FluidCreator>(), "Spawn");
        GameObject fire = Unit("Fire");
        GameObject[] water = Drops("Pour");

        // A Stick hits first, yet the fire still needs fifteen water hits after it, so contact
        // with anything other than water does not count toward the total.
        Contact(Unit("Stick"), fire);
        for (int i = 0; i < 14; i++)
        {
            Contact(water[i], fire);
        }
        // Fourteen hits leave the fire lit; the fifteenth deactivates it, and because IsKey is set
        // that wins the level.
        Assert.True(fire.activeSelf);
        Contact(water[14], fire);
        Assert.False(fire.activeSelf);
        Assert.True(GameManager.Instance.IsWin);
    }

    [Fact]
    public void AnExtinguisherOpensOnceItsPinHasLeftAndNoOtherStaysThenClosesAndCounts()
    {
        // The Animator leaves Idle for Open on the open trigger, and Open's key at time 0
        // activates the Spray child, which starts inactive.
        Level("""
            {"name": "Extinguisher", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}},
              {"type": "Animator", "fields": {"m_EntryState": "Idle", "m_States": [{"name": "Idle", "transitions": [{"to": "Open", "conditions": [{"parameter": "open"}]}]},
               {"name": "Open", "keys": [{"time": 0, "path": "Spray", "active": true}]}]}}, {"type": "FireExtinguisherUnit", "fields": {"IsKey": true}}],
             "children": [{"name": "Spray", "active": false, "components": [{"type": "ParticleSystem"}]}]}
            , {"name": "Pin1", "tag": "Plug", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            , {"name": "Pin2", "tag": "Plug", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """);
        GameObject extinguisher = Unit("Extinguisher");
        Animator animator = extinguisher.GetComponent<Animator>();

        // Pin1 has left but Pin2 is still staying, so 0.3 s later the open trigger has not fired.
        Contact(Unit("Pin1"), extinguisher, "Exit");
        Contact(Unit("Pin2"), extinguisher, "Stay");
        Host.Wait(0.3f);
        Assert.False(Observe.Trigger(animator, "open"));

        // Once Pin2 leaves as well, no Plug stays, and within 0.3 s the extinguisher opens: Spray
        // is active and the extinguisher sound plays.
        Contact(Unit("Pin2"), extinguisher, "Exit");
        Host.Wait(0.3f);
        Assert.NotNull(Unit("Extinguisher/Spray"));
        Assert.Equal("Common:extinguisher", Common.LastSoundEffect);
        // Two seconds after opening it fires close, Spray is inactive again and, as a key unit, it
        // wins the level.
        Host.Wait(2f);
        Assert.True(Observe.Trigger(animator, "close"));
        Assert.Null(Unit("Extinguisher/Spray"));
        Assert.True(GameManager.Instance.IsWin);
    }

    [Fact]
    public void TaggedHitsDeleteAnObjectAndDrumsAndMinesExplode()
    {
        // The Vase is deleted by the Stone or Hot tag, each with its own effect. The Egg has
        // DeletGameOver set but is never hit in this test.
        Level(Enemy("Zombie", 6) + "," + Enemy("Ghoul", 9) + """
            , {"name": "Vase", "components": [{"type": "BoxCollider2D"}, {"type": "CollisionTagDeletUnit",
               "fields": {"Tags": [{"Tag": "Stone", "Effect": ""}, {"Tag": "Hot", "Effect": "yanwu"}]}}]}
            , {"name": "Egg", "components": [{"type": "BoxCollider2D"}, {"type": "CollisionTagDeletUnit",
               "fields": {"Tags": [{"Tag": "Hot", "Effect": "yanwu"}], "DeletGameOver": true}}]}
            , {"name": "Lava", "tag": "Hot", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            , {"name": "Drum", "components": [{"type": "BoxCollider2D"}, {"type": "OliDrumUnit"}]}
            , {"name": "Mine", "position": [9, -1, 0], "components": [{"type": "BoxCollider2D"}, {"type": "MineUnit"}]}
            , {"name": "Ball", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """);
        // The untagged Ball leaves the Vase in place; only a listed tag deletes it.
        Contact(Unit("Ball"), Unit("Vase"));
        Assert.NotNull(Unit("Vase"));
        Contact(Unit("Lava"), Unit("Vase"));
        Assert.Null(Unit("Vase"));
        Assert.Null(GameObject.Find("yanwu(Clone)"));
        Assert.False(HeroDead);

        // The Ball does not set off the mine, but the Ghoul does, and the Ghoul dies by fire.
        Contact(Unit("Ball"), Unit("Mine"));
        Assert.NotNull(Unit("Mine"));
        Contact(Unit("Ghoul"), Unit("Mine"));
        Assert.Null(Unit("Mine"));
        Assert.True(Observe.Bool(Unit("Ghoul").GetComponent<Animator>(), "deadFire"));
        Assert.NotNull(GameObject.Find("baozha(Clone)"));
        // The blast appears 0.5 above the mine: the mine sits at (9, −1) and baozha at (9, −0.5).
        Assert.Equal(new Vector3(9, -0.5f, 0), GameObject.Find("baozha(Clone)").transform.position);

        // Hot lava on the drum makes it explode, killing the Zombie by fire and ending the level
        // with the Fire finish type.
        Contact(Unit("Lava"), Unit("Drum"));
        Assert.Null(Unit("Drum"));
        Assert.NotNull(GameObject.Find("baozha2(Clone)"));
        Assert.Contains("Common:boom", Common.PlayedSounds);
        Assert.True(Observe.Bool(Unit("Zombie").GetComponent<Animator>(), "deadFire"));
        Assert.Equal((float)PlayerController.EFinishType.Fire, Observe.Float(HeroAnimator, "finishType"));
    }

    [Fact]
    public void AnEggBrokenByItsTagLosesTheLevel()
    {
        // Here the Lava's collider is a trigger, and the Egg's DeletGameOver turns its deletion
        // into a loss.
        Level("""
            {"name": "Egg", "components": [{"type": "BoxCollider2D"}, {"type": "CollisionTagDeletUnit",
              "fields": {"Tags": [{"Tag": "Hot", "Effect": "yanwu"}], "DeletGameOver": true}}]}
            , {"name": "Lava", "tag": "Hot", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}]}
            """);
        // Breaking the egg leaves a yanwu clone and ends the level with the Lose finish type.
        Contact(Unit("Lava"), Unit("Egg"));
        Assert.Null(Unit("Egg"));
        Assert.NotNull(GameObject.Find("yanwu(Clone)"));
        Assert.Equal((float)PlayerController.EFinishType.Lose, Observe.Float(HeroAnimator, "finishType"));
    }

    [Fact]
    public void ATrapSticksToTheFirstCreatureThenGoesAndABigBubbleCarriesOneOffToItsDeath()
    {
        // The Trap_Close clip lasts 0.5 s, and the big bubble starts at (0, 4).
        Level(Enemy("Zombie", 6) + "," + Enemy("Ghoul", 9) + """
            , {"name": "Trap", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"},
               {"type": "UnityEngine.Animation", "fields": {"m_Clip": {"name": "Trap_Close", "m_Length": 0.5}}}, {"type": "TrapUnit"}]}
            , {"name": "BigBubble", "tag": "Bubble", "position": [0, 4, 0], "components": [{"type": "CircleCollider2D"}, {"type": "BigBubbleUnit"}]}
            """);
        GameObject trap = Unit("Trap");
        // On the first creature it meets, the trap plays Trap_Close, disables its collider, turns
        // kinematic and becomes the zombie's child.
        Contact(Unit("Zombie"), trap);
        Assert.Equal("Trap_Close", Observe.Clip(trap.GetComponent<Animation>()));
        Assert.False(trap.GetComponent<Collider2D>().enabled);
        Assert.True(trap.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Same(Unit("Zombie").transform, trap.transform.parent);
        // 0.6 s outlasts the 0.5 s clip, and by then the trap has been destroyed.
        Host.Wait(0.6f);
        Assert.True(trap == null);

        GameObject ghoul = Unit("Ghoul");
        // The ghoul is taken in first; the hero's contact afterwards leaves the hero parented to
        // Level and the ghoul's collider disabled.
        Contact(ghoul, Unit("BigBubble"));
        Contact(Hero.gameObject, Unit("BigBubble"));
        Assert.Equal("BigBubble", ghoul.transform.parent.name);
        Assert.False(ghoul.GetComponent<Collider2D>().enabled);
        Assert.Equal("Level", Hero.transform.parent.name);
        // After 1.6 s the carried ghoul is dead while still within 9 of the bubble's start, and
        // the hero is alive.
        Host.Wait(1.6f);
        Assert.True(Observe.Bool(ghoul.GetComponent<Animator>(), "dead"));
        Assert.True(Vector2.Distance(ghoul.transform.position, new Vector2(0, 4)) < 9f);
        Assert.False(HeroDead);
    }
}
