/*
 * Plays level units against the small level that UnitTests builds, which holds the hero, the
 * camera and the units appended under its root. Contacts come either from Contact or from
 * Host.Run("contact A B"), and Host.Wait moves time forward. Assertions then read animator
 * parameters, played sounds, spawned effect clones and the GameManager's end state. Unit finds a
 * unit by name under the root, and a null result means the unit was destroyed. The hero's death
 * shows as a positive finishType on its animator, while win and loss are read from IsGameOver and
 * IsWin after a wait. The last test instead launches the whole game and plays one of its own
 * levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitTestsCreatures : UnitTests
{
    [Fact]
    public void AnEnemyChasesTheHeroItSeesAndKillsItOnContact()
    {
        // The zombie starts at x=4, the hero at 0, and the wall at x=2 stands between them. While
        // the wall is there, the zombie's moveSpeed stays 0.
        Level(Enemy("Zombie", 4) + """, {"name": "Wall", "position": [2, 0, 0], "components": [{"type": "BoxCollider2D"}]}""");
        GameObject zombie = Unit("Zombie");
        Animator animator = zombie.GetComponent<Animator>();
        Assert.Equal(0f, Observe.Float(animator, "moveSpeed"));

        // Once the wall is off and a frame has passed, the zombie runs with moveSpeed 1 and a
        // negative x velocity, toward the hero.
        Unit("Wall").SetActive(false);
        Host.Wait(Host.Frame);
        Assert.Equal(1f, Observe.Float(animator, "moveSpeed"));
        Assert.True(zombie.GetComponent<Rigidbody2D>().velocity.x < 0f);

        Contact(zombie, Hero.gameObject);
        Assert.True(HeroDead);
        Assert.Equal("Common:story1_1", Common.LastSoundEffect);
        // The test waits 2.1 seconds after the death before expecting the level to have ended as a
        // loss.
        Host.Wait(2.1f);
        Assert.True(GameManager.Instance.IsGameOver);
        Assert.False(GameManager.Instance.IsWin);
    }

    [Fact]
    public void AWornMaskMakesGasHarmlessAndAWornWeaponKillsEnemiesAndBlocksTheirAttack()
    {
        // The zombie starts far off, at x=8, and is only touched by hand once the hero holds both
        // items.
        Level(Enemy("Zombie", 8) + """
            , {"name": "Mask", "tag": "AttachItem", "position": [1, 0, 0], "components": [{"type": "Rigidbody2D"}]}
            , {"name": "Sword", "tag": "AttachItem", "position": [-1, 0, 0], "components": [{"type": "Rigidbody2D"}]}
            , {"name": "Gas", "tag": "Gas", "position": [0, 2, 0], "components": [{"type": "Rigidbody2D"}]}
            """);
        Spine.Unity.SkeletonAnimator spine = Hero.GetComponentInChildren<Spine.Unity.SkeletonAnimator>();

        // The mask leaves the level as soon as it is picked up. Its texture shows only after the
        // 0.3-second wait, which passes the MaskOn state's AnimatorSpineAttach TriggerTime of 0.2.
        Contact(Hero.gameObject, Unit("Mask"));
        Assert.Null(Unit("Mask"));
        Host.Wait(0.3f);
        Assert.Equal("Mask", Observe.SlotTexture(spine, "mask"));
        // While the mask is worn, touching gas does not kill the hero.
        Contact(Hero.gameObject, Unit("Gas"));
        Assert.False(HeroDead);

        Contact(Hero.gameObject, Unit("Sword"));
        Assert.Null(Unit("Sword"));
        // Unlike the mask, the weapon slot shows the sword right away, with no wait.
        Assert.Equal("Sword", Observe.SlotTexture(spine, "weapon"));

        GameObject zombie = Unit("Zombie");
        // With the weapon worn, it is the zombie that dies. The hero survives, and the sword sound
        // comes from the Attack state's SoundEffectStateMachine, whose key is "sword".
        Contact(zombie, Hero.gameObject);
        Assert.False(HeroDead);
        Assert.True(Observe.Bool(zombie.GetComponent<Animator>(), "dead"));
        Assert.Contains("Common:sword", Common.PlayedSounds);
    }

    [Fact]
    public void TheHeroWearsTheSkinInUse()
    {
        // PlayerSkinData is saved as a JSON string inside the save, so its quotes are escaped
        // twice: once for the C# literal and once for the inner JSON.
        SavedData("", "\"PlayerSkinData\": \"{\\\"UseSkin\\\": \\\"skin2\\\"}\"");
        // SkinManager is created before the level, so that the hero starts in the saved skin,
        // skin2.
        new GameObject("Skins").AddComponent<SkinManager>();
        Level("");
        Spine.Unity.SkeletonAnimator spine = Hero.GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
        Assert.Same(spine.Skeleton.Data.FindSkin("skin2"), spine.Skeleton.Skin);

        // Changing the skin in use is applied to the hero's skeleton at once, with no wait.
        SkinManager.Instance.SetUseSkin("skin1");
        Assert.Same(spine.Skeleton.Data.FindSkin("skin1"), spine.Skeleton.Skin);
    }

    [Fact]
    public void ASkinChangeKeepsASwappedPartInItsOwnSkinAndAResetSlotShowsItsOwnPartAgain()
    {
        Level("");
        Spine.Unity.SkeletonAnimator spine = Hero.GetComponentInChildren<Spine.Unity.SkeletonAnimator>();
        SpineAttachmentChange change = spine.GetComponent<SpineAttachmentChange>();
        Spine.SkeletonData data = spine.Skeleton.Data;

        // With no skin set yet there is nothing to keep: the skin changes.
        change.ChangeSkin("skin1");
        Assert.Same(data.FindSkin("skin1"), spine.Skeleton.Skin);

        // A swapped part goes on into the next skin, which the skeleton data shares with others: it stays as it was.
        change.ChangeTexture("mask", Resources.Load<Texture2D>("Texture/SpineAttach/Mask"));
        change.ChangeSkin("skin2");
        Assert.Equal("Mask", Observe.SlotTexture(spine, "mask"));
        // In the level's JSON, skin2 has no attachments, and it must stay empty after the change.
        Assert.Empty(data.FindSkin("skin2").Attachments);

        // Reset, the slot draws its own part again, not the swapped one whose material is gone.
        change.ChangeTexture("mask", null);
        // One frame passes before the slot's material is checked.
        Host.Wait(Host.Frame);
        Assert.True(Spine.Unity.SkeletonExtensions.GetMaterial(spine.Skeleton.FindSlot("mask").Attachment) != null);
    }

    [Fact]
    public void EnemiesDieToFireElectricityGasDeadlyObjectsFastStonesAndListedEnemies()
    {
        // Seven enemies stand 4 units apart from x=10, with Shark at 32. Crushed is a key enemy
        // that drops a Stone, and Shark lists Fish as an enemy it may kill.
        Level(Enemy("Burnt", 10) + "," + Enemy("Shocked", 14) + "," + Enemy("Gassed", 18) + ","
            + Enemy("Crushed", 22, """, "IsKey": true, "m_DropItemPrefab": "ObjectItem/Stone" """) + ","
            + Enemy("Hit", 26) + "," + Enemy("Fish", 30) + "," + Enemy("Shark", 32, """, "List_KillEnemyName": ["Fish"]""") + """
            , {"name": "Fire", "tag": "Hot", "components": [{"type": "CircleCollider2D", "fields": {"m_IsTrigger": true}}]}
            , {"name": "Spark", "tag": "Electric", "components": [{"type": "CircleCollider2D", "fields": {"m_IsTrigger": true}}]}
            , {"name": "Gas", "tag": "Gas", "components": [{"type": "Rigidbody2D"}]}
            , {"name": "Spikes", "tag": "DeadObject", "components": [{"type": "Rigidbody2D"},
               {"type": "DeadTargetUnit", "fields": {"IsDelet": true, "EnemyFinishType": "Electric"}}]}
            , {"name": "Pebble", "tag": "DeadObjectSpeed", "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [0, -0.5], "m_GravityScale": 0}}, {"type": "DeadObjectSpeedUnit"}]}
            , {"name": "Rock", "tag": "DeadObjectSpeed", "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [0, -5], "m_GravityScale": 0}}, {"type": "DeadObjectSpeedUnit"}]}
            , {"name": "Coin", "tag": "LevelTarget", "components": [{"type": "Rigidbody2D"}]}
            """);

        // Each hazard is expected to set its own death Bool on the enemy and to spawn its own
        // effect clone.
        Contact(Unit("Fire"), Unit("Burnt"));
        Assert.True(Observe.Bool(Unit("Burnt").GetComponent<Animator>(), "deadFire"));
        Assert.NotNull(GameObject.Find("huoyan(Clone)"));
        Contact(Unit("Spark"), Unit("Shocked"));
        Assert.True(Observe.Bool(Unit("Shocked").GetComponent<Animator>(), "deadElectric"));
        Assert.NotNull(GameObject.Find("shandian(Clone)"));
        Contact(Unit("Gas"), Unit("Gassed"));
        Assert.True(Observe.Bool(Unit("Gassed").GetComponent<Animator>(), "deadGas"));

        // A key enemy holds the level until it dies; it drops its item upwards.
        Contact(Hero.gameObject, Unit("Coin"));
        Assert.Null(Unit("Coin"));
        // Taking the level target does not end the level while the key enemy Crushed is still
        // alive.
        Assert.False(GameManager.Instance.IsGameOver);
        // Spikes is a deadly object with EnemyFinishType Electric, so Crushed gets deadElectric.
        // Because IsDelet is true, the spikes are removed after the hit.
        Contact(Unit("Spikes"), Unit("Crushed"));
        Assert.True(Observe.Bool(Unit("Crushed").GetComponent<Animator>(), "deadElectric"));
        Assert.Null(Unit("Spikes"));
        GameObject drop = GameObject.Find("Stone(Clone)");
        // The dropped item is expected to fly up at more than 9 units per second.
        Assert.True(drop.GetComponent<Rigidbody2D>().velocity.y > 9f);

        // Pebble falls at 0.5 units per second and does not kill. Rock falls at 5 and kills, and a
        // hit effect clone appears.
        Contact(Unit("Pebble"), Unit("Hit"));
        Assert.False(Observe.Bool(Unit("Hit").GetComponent<Animator>(), "dead"));
        Contact(Unit("Rock"), Unit("Hit"));
        Assert.True(Observe.Bool(Unit("Hit").GetComponent<Animator>(), "dead"));
        Assert.NotNull(GameObject.Find("shouji(Clone)"));

        // Fish is on Shark's kill list, so the contact kills Fish and Shark survives.
        Contact(Unit("Shark"), Unit("Fish"));
        Assert.True(Observe.Bool(Unit("Fish").GetComponent<Animator>(), "dead"));
        Assert.False(Observe.Bool(Unit("Shark").GetComponent<Animator>(), "dead"));

        // With the level target taken and the key enemy dead, 1.6 seconds later the level is won
        // and the hero's animator has "over" set.
        Host.Wait(1.6f);
        Assert.True(GameManager.Instance.IsGameOver);
        Assert.True(GameManager.Instance.IsWin);
        Assert.True(Observe.Bool(HeroAnimator, "over"));
    }

    [Fact]
    public void ADeadGirlLosesTheLevel()
    {
        Level("""
            {"name": "Girl", "tag": "Girl", "layer": "Character", "position": [3, 0, 0],
             "components": [{"type": "Rigidbody2D", "fields": {"m_GravityScale": 0}}, {"type": "BoxCollider2D"}, {"type": "SkeletonAnimator"},
              {"type": "Animator", "fields": {"m_Parameters": [{"m_Name": "deadFire", "m_Type": "Bool"}]}}, {"type": "GirlUnit"}]}
            , {"name": "Lava", "tag": "Hot", "position": [3, 2, 0], "components": [{"type": "Rigidbody2D"}]}
            """);
        Contact(Unit("Lava"), Unit("Girl"));

        Assert.True(Observe.Bool(Unit("Girl").GetComponent<Animator>(), "deadFire"));
        // A dead girl gives the hero the Lose finish type, stored in the animator as a float.
        Assert.Equal((float)PlayerController.EFinishType.Lose, Observe.Float(HeroAnimator, "finishType"));
        Assert.True(GameManager.Instance.IsGameOver);
        Assert.False(GameManager.Instance.IsWin);
    }

    [Fact]
    public void OnlyAStoneFasterThanTheThresholdKillsTheHeroAndDeadlyObjectsGiveTheirOwnDeath()
    {
        Level("""
            {"name": "Pebble", "tag": "DeadObjectSpeed", "position": [0, 2, 0], "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [0, -0.5], "m_GravityScale": 0}}, {"type": "DeadObjectSpeedUnit"}]}
            , {"name": "Rock", "tag": "DeadObjectSpeed", "position": [0, 2, 0], "components": [{"type": "Rigidbody2D", "fields": {"m_Velocity": [0, -5], "m_GravityScale": 0}}, {"type": "DeadObjectSpeedUnit"}]}
            """);
        // A slow stone does not kill the hero, but the hit effect is still spawned.
        Contact(Unit("Pebble"), Hero.gameObject);
        Assert.False(HeroDead);
        Assert.NotNull(GameObject.Find("shouji(Clone)"));
        Contact(Unit("Rock"), Hero.gameObject);
        Assert.Equal((float)PlayerController.EFinishType.Stone, Observe.Float(HeroAnimator, "finishType"));
        Assert.Contains("Common:stonehit", Common.PlayedSounds);

        // No exception may be left recorded before Engine.Reset clears things for the second level
        // built in the same test.
        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
        Level("""
            {"name": "Saw", "tag": "DeadObject", "components": [{"type": "Rigidbody2D"}, {"type": "CircleCollider2D", "fields": {"m_IsTrigger": true}},
             {"type": "DeadTargetUnit", "fields": {"IsDelet": true, "PlayerFinishType": "Elect"}}]}
            """);
        // Host.Run returns the command's reply as text. The Saw's PlayerFinishType of Elect
        // becomes the hero's finishType, and IsDelet removes the saw.
        Assert.Contains("scene", Host.Run("contact Saw Player"));
        Assert.Equal((float)PlayerController.EFinishType.Elect, Observe.Float(HeroAnimator, "finishType"));
        Assert.Null(Unit("Saw"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AGasParticleHitKillsCreaturesButNotAHeroWearingAMask(bool masked)
    {
        Level(Enemy("Zombie", 6) + """
            , {"name": "Cloud", "tag": "Gas", "components": [{"type": "ParticleSystem"}]}
            , {"name": "Mask", "tag": "AttachItem", "components": [{"type": "Rigidbody2D"}]}
            """);
        if (masked)
        {
            // The 0.3-second wait lets the mask attach before the gas arrives, as in the mask test
            // above.
            Contact(Hero.gameObject, Unit("Mask"));
            Host.Wait(0.3f);
        }
        // The gas cloud has a ParticleSystem and no collider. It kills the zombie in both cases,
        // while the hero dies only without the mask.
        Contact(Unit("Cloud"), Unit("Zombie"));
        Host.Run("contact Cloud Player");
        Assert.True(Observe.Bool(Unit("Zombie").GetComponent<Animator>(), "deadGas"));
        Assert.Equal(!masked, HeroDead);
    }

    [Fact]
    public void PickingUpTheLevelTargetWinsTheLevel()
    {
        Level("""{"name": "Coin", "tag": "LevelTarget", "components": [{"type": "Rigidbody2D"}, {"type": "LevelTargetUnit"}]}""");
        // The two-second wait shows that the level does not end on its own before the target is
        // taken.
        Host.Wait(2f);
        Assert.False(GameManager.Instance.IsGameOver);
        // Picking up the target spawns the baodian clone, and two seconds later the level is won.
        Host.Run("contact Player Coin");
        Assert.NotNull(GameObject.Find("baodian(Clone)"));
        Host.Wait(2f);
        Assert.True(GameManager.Instance.IsWin);
    }

    [Fact]
    public void AnExceptionInAPhysicsMessageIsReported()
    {
        Level("""{"name": "Junk", "tag": "AttachItem", "components": [{"type": "Rigidbody2D"}]}""");
        // The contact with an AttachItem named Junk is expected to raise exactly one
        // ArgumentException. The engine records it in Engine.Exceptions, and the contact call
        // itself returns normally.
        Contact(Hero.gameObject, Unit("Junk"));
        Assert.IsType<System.ArgumentException>(Assert.Single(Engine.Exceptions));
        // Clearing the list keeps later checks of Engine.Exceptions from seeing this expected
        // exception.
        Engine.Exceptions.Clear();
    }

    [Fact]
    public void TheHeroReactsInsideAReactionZoneAndATriggerActionPutsOutItsTarget()
    {
        // Zone is a reactivity trigger, Lava is a FluidUnit in its lava state, and Ice is tagged
        // Cold. The extinguisher action points at Root/Fire with a DestroyDelay of 1.
        Level("""
            {"name": "Zone", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}}, {"type": "ReactivityTrigger"}]}
            , {"name": "Lava", "layer": "Lava", "components": [{"type": "Rigidbody2D"}, {"type": "FluidUnit", "fields": {"m_CurrentState": "Lava", "m_Rigidbody": "."}}]}
            , {"name": "Ice", "tag": "Cold", "components": [{"type": "BoxCollider2D"}]}
            , {"name": "Extinguisher", "tag": "TriggerAction", "components": [{"type": "Rigidbody2D"},
               {"type": "LevelTargetTriggerAction", "fields": {"ActionType": "FireExtinguisher", "TargetObj": "./Root/Fire", "DestroyDelay": 1}}]}
            , {"name": "Fire"}
            """);
        Contact(Unit("Zone"), Hero.gameObject);
        Contact(Unit("Lava"), Unit("Ice"));
        // With the hero inside the zone, lava meeting ice sets the hero's emojiType to Happy.
        Assert.Equal((float)PlayerController.EEmojiType.Happy, Observe.Float(HeroAnimator, "emojiType"));

        Contact(Hero.gameObject, Unit("Extinguisher"));
        Assert.Null(Unit("Extinguisher"));
        // Picking up the trigger action raises triggerAction above the 0.5 threshold, which moves
        // the hero's animator into the Action state.
        Assert.Equal("Action", Observe.State(HeroAnimator));
        Host.Wait(0.6f);
        // After 0.6 seconds, past the Action state's length of 0.5, its PlayOnceStateMachine has
        // put triggerAction back to 0.
        Assert.Equal(0f, Observe.Float(HeroAnimator, "triggerAction"));
        Host.Wait(1.6f);
        // After 2.2 seconds in all, the fire is gone and the level is won.
        Assert.Null(Unit("Fire"));
        Assert.True(GameManager.Instance.IsWin);
    }

    [Fact]
    public void InTheHostsLevelTheMineKillsTheZombieThatWouldKillTheHero()
    {
        SavedData("\"CutScenes_Opening\": 1, \"LevelIndex\": 1");
        // The saved LevelIndex of 1 together with Btn_StartGame starts the game's own level, and
        // the three-second wait lets it load. Host.Find looks up units by name in that live level.
        Launch();
        Click("Btn_StartGame");
        Host.Wait(3);

        // The mine kills the zombie with a fire death, removes itself and plays the boom sound.
        Host.Run("contact Mine Zombie");
        Assert.True(Observe.Bool(Host.Find("Zombie").GetComponent<Animator>(), "deadFire"));
        Assert.Null(Host.Find("Mine"));
        Assert.Contains("Common:boom", Common.PlayedSounds);
        // The zombie is already dead, so touching the player does not end the level, and GamePlay
        // is still the top window four seconds later.
        Host.Run("contact Zombie Player");
        Host.Wait(4);
        Assert.Equal("GamePlay", Host.Windows().Last());
    }
}
