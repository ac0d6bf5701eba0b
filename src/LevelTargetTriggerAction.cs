/*
 * Inspector data for an action: its type, target object and destroy delay.
 */
using UnityEngine;
/// <summary>
/// 触发关卡目标后的Action
/// </summary>
public class LevelTargetTriggerAction : MonoBehaviour
{
    public PlayerController.ETriggerActionType ActionType;
    public GameObject TargetObj;
    //用于延迟销毁
    public float DestroyDelay;
}
