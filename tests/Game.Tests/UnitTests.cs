using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The level units' tests build a small level as a level scene holds it, from the project's own
/// components: a GameManager whose level root ("Root") has the named points and a door and holds the
/// units under test, the hero (PlayerController with its Spine animator child and the pickup slots
/// "mask" and "weapon") and the main camera. Then contacts, triggers, time and input drive it.
/// </summary>
public abstract class UnitTests : GameTest
{
    protected UnitTests()
    {
        GameManager.CurrentLevel = null;
        Common.PlayedSounds.Clear();
        Random.InitState(7);
    }

    /// <summary>An enemy (EnemyCommonUnit) with its death parameters; extra is more JSON of the unit's fields.</summary>
    protected static string Enemy(string name, int x, string extra = "")
    {
        return $$$"""
            {"name": "{{{name}}}", "tag": "Enemy", "layer": "Character", "position": [{{{x}}}, 0, 0],
             "components": [{"type": "Rigidbody2D", "fields": {"m_GravityScale": 0}}, {"type": "BoxCollider2D", "fields": {"m_Size": [1, 2]}},
              {"type": "Animator", "fields": {"m_Parameters": [{"m_Name": "dead", "m_Type": "Bool"},
               {"m_Name": "deadFire", "m_Type": "Bool"}, {"m_Name": "deadElectric", "m_Type": "Bool"},
               {"m_Name": "deadGas", "m_Type": "Bool"}]}},
              {"type": "SkeletonAnimator"},
              {"type": "EnemyCommonUnit", "fields": {"DeadHide": [] {{{extra}}} }}]}
            """;
    }

    /// <summary>Builds the level with these units (JSON objects, comma separated) under its root and starts it.</summary>
    protected static GameObject Level(string units, int heroX = 0)
    {
        string level = $$$"""
            {"name": "Level", "components": [{"type": "GameManager", "fields": {"m_LevelRoot": ["./Root"], "m_PlugHintStep": []}}],
             "children": [
              {"name": "Main Camera", "tag": "MainCamera", "position": [0, 0, -10], "components": [{"type": "Camera"}, {"type": "CameraController"}]},
              {"name": "Player", "tag": "Player", "layer": "Character", "position": [{{{heroX}}}, 0, 0],
               "components": [{"type": "Rigidbody2D", "fields": {"m_GravityScale": 0}}, {"type": "BoxCollider2D", "fields": {"m_Size": [1, 2]}}, {"type": "PlayerController"}],
               "children": [{"name": "Spine", "components": [
                {"type": "Animator", "fields": {"m_EntryState": "Idle",
                 "m_Parameters": [{"m_Name": "MaskOn", "m_Type": "Trigger"}, {"m_Name": "attack", "m_Type": "Trigger"},
                  {"m_Name": "triggerAction", "m_Type": "Float"}, {"m_Name": "victory", "m_Type": "Bool"}],
                 "m_States": [{"name": "Idle"},
                  {"name": "Any State", "transitions": [
                   {"to": "MaskOn", "conditions": [{"parameter": "MaskOn", "mode": "If"}]},
                   {"to": "Attack", "conditions": [{"parameter": "attack", "mode": "If"}]},
                   {"to": "Action", "conditions": [{"parameter": "triggerAction", "mode": "Greater", "threshold": 0.5}]},
                   {"to": "Victory", "conditions": [{"parameter": "victory", "mode": "If"}]}]},
                  {"name": "MaskOn", "length": 0.5, "transitions": [{"to": "Idle", "exitTime": 1}],
                   "behaviours": [{"type": "AnimatorSpineAttach", "fields": {"AttachItem": "Mask", "TriggerTime": 0.2}}]},
                  {"name": "Attack", "length": 0.5, "transitions": [{"to": "Idle", "exitTime": 1}],
                   "behaviours": [{"type": "SoundEffectStateMachine", "fields": {"m_SoundKey": "sword"}}]},
                  {"name": "Action", "length": 0.5, "transitions": [{"to": "Idle", "exitTime": 1}],
                   "behaviours": [{"type": "PlayOnceStateMachine", "fields": {"keyName": "triggerAction"}}]},
                  {"name": "Victory", "behaviours": [{"type": "CheckOverStateMachine", "fields": {}}]}]}},
                {"type": "SkeletonAnimator", "fields": {"skeletonDataAsset": {
                 "atlasAssets": [{"materials": [{"m_Shader": "Shaders/Spine-Skeleton"}]}],
                 "slots": [{"name": "mask", "attachment": "mask"}, {"name": "weapon", "attachment": "weapon"}],
                 "skins": [{"name": "default", "attachments": [{"slot": "mask", "name": "mask"}, {"slot": "weapon", "name": "weapon"}]},
                  {"name": "skin1"}, {"name": "skin2"}]} } },
                {"type": "SpineAttachmentChange"}, {"type": "SpineAutoAttach"}]}]},
              {"name": "Root", "children": [
               {"name": "PlayerSpawnPoint"}, {"name": "CameraPoint"}, {"name": "PlayerEndPoint"},
               {"name": "Door", "components": [{"type": "UnityEngine.Animation", "fields": {"m_Clip": {"name": "Door_Open", "m_Length": 1} } }]},
               {{{units}}}]}]}
            """;
        GameObject built = Object.Instantiate(PrefabDriver.FromJson(level));
        built.name = "Level";
        Host.Wait(Host.Frame);
        return built;
    }

    protected static GameObject Unit(string path)
    {
        return GameObject.Find("Level/Root/" + path);
    }

    protected static PlayerController Hero
    {
        get { return PlayerController.Instance; }
    }

    protected static Animator HeroAnimator
    {
        get { return Hero.GetComponentInChildren<Animator>(); }
    }

    /// <summary>A contact's phase between two objects, as the host's contact (Enter) and leave (Exit) send it.</summary>
    protected static void Contact(GameObject a, GameObject b, string phase = "Enter")
    {
        PhysicsDriver.Contact(a, b, phase);
        Host.Wait(Host.Frame);
    }

    /// <summary>Runs the component's inspector menu command, as the editor does (by reflection).</summary>
    protected static void Menu(Component unit, string item)
    {
        MethodInfo command = unit.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(m => m.CustomAttributes.Any(a => a.AttributeType == typeof(ContextMenu) && (string)a.ConstructorArguments[0].Value == item));
        command.Invoke(unit, null);
    }

    /// <summary>True when the hero has met its end (its finish plays a death sound and sets finishType).</summary>
    protected static bool HeroDead
    {
        get { return Observe.Float(HeroAnimator, "finishType") > 0f; }
    }
}
