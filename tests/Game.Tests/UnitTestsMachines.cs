/*
 * Covers the level machines: lasers and their beams, arrow shooters, space doors and holes, plug
 * exits and treasure spawning. Each test builds its level from JSON, drives buttons, pins and
 * pickups through Contact, Host.Run or menu commands, and steps time with Host.Wait. It then
 * checks line points, animation clips, velocities, sounds and win state. Ball is a loose body that
 * tests use to press buttons or plug holes, Treasure supplies the inactive Coin and Diamond
 * templates plus a Lava body, and Spawn runs a TreasureCreator and returns what it made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitTestsMachines : UnitTests
{
    /// <summary>
    /// A free body at (0, 9), joined to other JSON objects with a comma placed by the caller.
    /// </summary>
    private const string Ball = """
        {"name": "Ball", "position": [0, 9, 0], "components": [{"type": "Rigidbody2D"}, {"type": "CircleCollider2D"}]}
        """;

    [Fact]
    public void ALaserButtonOpensAndClosesItsBeamThatReflectsOffGlassAndBurnsAnEnemy()
    {
        // The beam starts at (10, 0.5) with MaxLength 20. Glass at x 4 is a default box, so its
        // facing side is at 4.5. The Laser's Ray child starts inactive.
        Level(Ball + "," + Enemy("Zombie", 13) + """
            , {"name": "Laser", "components": [{"type": "Rigidbody2D", "fields": {"m_BodyType": "Kinematic"}},
               {"type": "UnityEngine.Animation", "fields": {"m_Clips": [{"name": "Laser_Open", "m_Length": 0.5, "m_Keys": [{"time": 0.1, "path": "Ray", "active": true}]},
                {"name": "Laser_Close", "m_Length": 0.5, "m_Keys": [{"time": 0, "path": "Ray", "active": false}]}]}},
               {"type": "LaserUnit"}], "children": [{"name": "button", "components": [{"type": "BoxCollider2D"}]}, {"name": "Ray", "active": false}]}
            , {"name": "Beam", "position": [10, 0.5, 0], "components": [{"type": "LineRenderer"}, {"type": "LaserLineUnit", "fields": {"MaxLength": 20}}]}
            , {"name": "Glass", "tag": "Glass", "position": [4, 0.5, 0], "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """, heroX: -5);
        Vector3[] points = Observe.Points(Unit("Beam").GetComponent<LineRenderer>());
        // The points trace the path: start at 10, strike the glass at 4.5, reflect, and stop at
        // 12.5, half a unit before the zombie placed at x 13.
        Assert.Equal(new[] { new Vector3(10, 0.5f, 0), new Vector3(4.5f, 0.5f, 0), new Vector3(12.5f, 0.5f, 0) }, points);
        Assert.True(Observe.Bool(Unit("Zombie").GetComponent<Animator>(), "deadFire"));
        // The burnt enemy leaves the beam's layers; the reflected beam then runs out its length.
        Host.Wait(0.2f);
        // The first leg, 10 − 4.5 = 5.5, leaves 14.5 of the 20, so the reflected leg ends at 4.5 +
        // 14.5 = 19.
        Assert.Equal(new Vector3(19, 0.5f, 0), Observe.Points(Unit("Beam").GetComponent<LineRenderer>())[2]);

        Animation laser = Unit("Laser").GetComponent<Animation>();
        // The ball on the button plays Laser_Open, and Ray stays inactive until the clip's key at
        // 0.1 s.
        Contact(Unit("Laser/button"), Unit("Ball"));
        Assert.Equal("Laser_Open", Observe.Clip(laser));
        Assert.Null(Unit("Laser/Ray"));
        Host.Wait(0.1f);
        Assert.NotNull(Unit("Laser/Ray"));
        // Releasing plays Laser_Close, whose key at time 0 hides Ray at once.
        Contact(Unit("Laser/button"), Unit("Ball"), "Exit");
        Assert.Equal("Laser_Close", Observe.Clip(laser));
        Assert.Null(Unit("Laser/Ray"));
    }

    [Fact]
    public void AnArrowTrapShootsWhenItSeesACreatureAndALaserBurnsTheArrowsMadeToBurn()
    {
        // Arrow2 hangs 0.5 below Arrow1. Each arrow carries a DeadCollider child tagged
        // DeadObject, and only Arrow1 sets m_DestroyByLaser.
        Level("""
            {"name": "Shooter", "position": [6, 0, 0], "components": [{"type": "ArrowShootUnit", "fields": {"m_ShootSpeed": 8}}], "children": [
              {"name": "Arrow1", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}, {"type": "ArrowUnit", "fields": {"m_DestroyByLaser": true}}],
               "children": [{"name": "DeadCollider", "tag": "DeadObject"}]},
              {"name": "Arrow2", "position": [0, -0.5, 0], "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}, {"type": "ArrowUnit"}],
               "children": [{"name": "DeadCollider", "tag": "DeadObject"}]}]}
            , {"name": "Beam", "position": [6, 5, 0], "rotation": [0, 0, 90], "components": [{"type": "LineRenderer"}, {"type": "LaserLineUnit"}]}
            , {"name": "Wall", "components": [{"type": "BoxCollider2D"}]}
            """);
        GameObject arrow2 = Unit("Shooter/Arrow2");
        // Before firing, Arrow2's DeadCollider is inactive, and by 0.3 s the arrow is held
        // kinematic.
        Assert.Null(Unit("Shooter/Arrow2/DeadCollider"));
        Host.Wait(0.3f);
        Assert.True(arrow2.GetComponent<Rigidbody2D>().isKinematic);

        Host.Wait(0.3f);
        Assert.Equal("Common:arrow", Common.LastSoundEffect);
        // The arrow is fired leftward at m_ShootSpeed 8, giving a velocity of (−8, 0), and its
        // DeadCollider turns on while it is in flight.
        Assert.Equal(new Vector2(-8, 0), arrow2.GetComponent<Rigidbody2D>().velocity);
        Assert.NotNull(Unit("Shooter/Arrow2/DeadCollider"));

        // Hitting the wall drops the arrow: its gravity scale becomes 2 and the DeadCollider turns
        // off again.
        Contact(arrow2, Unit("Wall"));
        Assert.Equal(2f, arrow2.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Null(Unit("Shooter/Arrow2/DeadCollider"));

        // The beam burns only Arrow1, which leaves a huoyan clone; Arrow2, lacking
        // m_DestroyByLaser, survives.
        Host.Wait(0.2f);
        Assert.Null(Unit("Shooter/Arrow1"));
        Assert.NotNull(GameObject.Find("huoyan(Clone)"));
        Assert.NotNull(Unit("Shooter/Arrow2"));
    }

    [Fact]
    public void ASpaceDoorSwallowsItsTargetsWhileItsButtonIsPressed()
    {
        // The door's m_Targets are the hero and the zombie, and its button sits 3 below the door.
        Level(Ball + "," + Enemy("Zombie", 6) + """
            , {"name": "Door2", "position": [5, 0, 0], "components": [{"type": "Rigidbody2D", "fields": {"m_BodyType": "Kinematic"}},
               {"type": "UnityEngine.Animation", "fields": {"m_Clips": [{"name": "SpaceDoor_Open", "m_Length": 0.5}, {"name": "SpaceDoor_Close", "m_Length": 0.5}]}},
               {"type": "SpaceDoorUnit", "fields": {"m_Targets": ["./Player", "./Root/Zombie"]}}],
             "children": [{"name": "button", "position": [0, -3, 0], "components": [{"type": "BoxCollider2D"}]}]}
            """, heroX: -10);
        // The ball pressing the button plays SpaceDoor_Open and the autodoor sound. One frame
        // later the hero, placed at x −10, moves toward the door at x 5 with velocity (20, 0) and
        // shows the fall pose.
        Contact(Unit("Door2/button"), Unit("Ball"));
        Assert.Equal("SpaceDoor_Open", Observe.Clip(Unit("Door2").GetComponent<Animation>()));
        Assert.Equal("Common:autodoor", Common.LastSoundEffect);
        Host.Wait(Host.Frame);
        Assert.Equal(new Vector2(20, 0), Hero.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Observe.Bool(HeroAnimator, "fall"));
        // Within 0.2 s the zombie has been swallowed and removed.
        Host.Wait(0.2f);
        Assert.Null(Unit("Zombie"));

        // Releasing the button plays SpaceDoor_Close and clears the hero's fall flag.
        Contact(Unit("Door2/button"), Unit("Ball"), "Exit");
        Assert.Equal("SpaceDoor_Close", Observe.Clip(Unit("Door2").GetComponent<Animation>()));
        Assert.False(Observe.Bool(HeroAnimator, "fall"));
    }

    [Fact]
    public void ASpaceHolePullsItsTargetsUntilOneOfThemPlugsIt()
    {
        // m_Targets lists Rock, the hero and Crate, in that order. The hole's Swirl child is the
        // particle effect checked below.
        Level(Ball + """
            , {"name": "Hole", "position": [3, 0, 0], "components": [{"type": "CircleCollider2D", "fields": {"m_IsTrigger": true}},
               {"type": "SpaceHoleUnit", "fields": {"m_Targets": ["./Root/Rock", "./Player", "./Root/Crate"]}}],
             "children": [{"name": "Swirl", "components": [{"type": "ParticleSystem"}]}]}
            , {"name": "Crate", "position": [3, 4, 0], "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            , {"name": "Rock", "position": [3, -4, 0], "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """);
        // The crate, directly above the hole at (3, 4), is pulled straight down at (0, −5); the
        // hero is pulled right at (5, 0).
        Assert.Equal(new Vector2(5, 0), Hero.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector2(0, -5), Unit("Crate").GetComponent<Rigidbody2D>().velocity);
        Assert.True(Observe.Bool(HeroAnimator, "fall"));

        // The Ball is not among the targets, so its contact leaves the hole's collider enabled.
        Contact(Unit("Ball"), Unit("Hole"));
        Assert.True(Unit("Hole").GetComponent<Collider2D>().enabled);
        // A target already gone when another plugs the hole is passed over: the hero is let go.
        Object.Destroy(Unit("Rock"));
        Host.Wait(Host.Frame);
        // The crate plugs the hole: both colliders turn off, Swirl is gone, and the hero is freed
        // from the fall pose without dying.
        Contact(Unit("Crate"), Unit("Hole"));
        Assert.False(Unit("Hole").GetComponent<Collider2D>().enabled);
        Assert.False(Unit("Crate").GetComponent<Collider2D>().enabled);
        Assert.Null(Unit("Hole/Swirl"));
        Assert.False(Observe.Bool(HeroAnimator, "fall"));
        Assert.False(HeroDead);
        // A second later the crate has stopped and sits below y 1, near the hole's y of 0.
        Host.Wait(1f);
        Assert.Equal(Vector2.zero, Unit("Crate").GetComponent<Rigidbody2D>().velocity);
        Assert.True(Unit("Crate").transform.position.y < 1f);
    }

    [Fact]
    public void APlugExitOpensItsGateAndShowsItsBridgeOnceNoPinStays()
    {
        // The exit plays the Gate's animation and activates Bridge, which starts inactive.
        Level("""
            {"name": "Exit", "components": [{"type": "BoxCollider2D", "fields": {"m_IsTrigger": true}},
              {"type": "PlugExitUnit", "fields": {"m_PlayAnimations": ["./Root/Gate"], "m_ActiveObjs": ["./Root/Bridge"]}}]}
            , {"name": "Gate", "components": [{"type": "UnityEngine.Animation", "fields": {"m_Clip": {"name": "Gate_Open", "m_Length": 1}}}]}
            , {"name": "Bridge", "active": false}
            , {"name": "Pin1", "tag": "Plug", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            , {"name": "Pin2", "tag": "Plug", "components": [{"type": "Rigidbody2D"}, {"type": "BoxCollider2D"}]}
            """);
        // Pin1 leaves through the leave command but Pin2 stays, so 0.3 s later Bridge is still
        // inactive.
        Host.Run("leave Pin1 Exit");
        Contact(Unit("Pin2"), Unit("Exit"), "Stay");
        Host.Wait(0.3f);
        Assert.Null(Unit("Bridge"));

        // With Pin2 gone as well, Bridge is activated and the Gate plays Gate_Open.
        Host.Run("leave Pin2 Exit");
        Host.Wait(0.3f);
        Assert.NotNull(Unit("Bridge"));
        Assert.Equal("Gate_Open", Observe.Clip(Unit("Gate").GetComponent<Animation>()));
    }

    /// <summary>
    /// A JSON fragment that starts with a comma so it can follow the creator's object. Looks is
    /// inactive and holds the Coin and Diamond templates, and Lava is on the Lava layer.
    /// </summary>
    private const string Treasure = """
        , {"name": "Looks", "active": false, "children": [{"name": "Coin", "components": [{"type": "SpriteRenderer"}]},
           {"name": "Diamond", "components": [{"type": "SpriteRenderer"}]}]}
        , {"name": "Lava", "layer": "Lava", "components": [{"type": "Rigidbody2D"}]}
        """;

    /// <summary>
    /// Presses Spawn on the TreasureCreator and returns its direct children in index order.
    /// </summary>
    private static GameObject[] Spawn()
    {
        Transform creator = Unit("Treasure").transform;
        Menu(creator.GetComponent<TreasureCreator>(), "Spawn");
        return Enumerable.Range(0, creator.childCount).Select(i => creator.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void ATreasureCreatorScattersCoinsAndDiamondsAndFifteenCollectedWinTheLevel()
    {
        // 25 coins and 5 diamonds make 30 pieces, each active, on the Treature layer, carrying a
        // LevelTargetUnit and lying within 1 of (5, 5).
        Level("""
            {"name": "Treasure", "position": [5, 5, 0], "components": [{"type": "TreasureCreator", "fields": {"Obj_Coin": ["./Root/Looks/Coin"],
              "Obj_Diamond": ["./Root/Looks/Diamond"], "m_CoinNum": 25, "m_DiamondNum": 5, "m_SpawnRange": 1}}]}
            """ + Treasure);
        GameObject[] treasure = Spawn();
        Assert.Equal(25, treasure.Count(t => t.name == "Coin(Clone)"));
        Assert.Equal(5, treasure.Count(t => t.name == "Diamond(Clone)"));
        Assert.All(treasure, t => Assert.True(t.activeSelf && t.layer == LayerMask.NameToLayer("Treature")
            && t.GetComponent<LevelTargetUnit>() != null && Vector2.Distance(t.transform.position, new Vector2(5, 5)) <= 1f));

        // Lava burns the first 14 pieces with a huoyan effect and no loss. The hero then collects
        // the next 15, which wins the level.
        foreach (GameObject t in treasure.Take(14))
        {
            Contact(Unit("Lava"), t);
        }
        Assert.NotNull(GameObject.Find("huoyan(Clone)"));
        Assert.False(HeroDead);
        foreach (GameObject t in treasure.Skip(14).Take(15))
        {
            Contact(Hero.gameObject, t);
        }
        Assert.True(GameManager.Instance.IsWin);
        // 30 − 14 − 15 = 1 piece is left, the only remaining LevelTargetUnit under the creator.
        Assert.Single(Unit("Treasure").GetComponentsInChildren<LevelTargetUnit>());
    }
}
