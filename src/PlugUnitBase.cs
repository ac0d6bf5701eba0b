/*
 * Shared base for level plugs. It holds the serialized key flag, hint delay, sequence index and
 * linked plug, and exposes them as level-target properties. It also owns the static LockAllPlug
 * that every plug shares, so only one moves at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class PlugUnitBase : MonoBehaviour, ILevelTarget {

    [SerializeField] protected bool IsKey = false;           // 是否为key钥匙
    [SerializeField] protected float HintDelay = 1f;        // 引导延迟
    [SerializeField] protected int Index = -1;               // 序号
    [SerializeField] protected PlugUnitBase LinkPlug = null;  // 销钉解开的插销

    // 锁定状态
    public abstract bool IsUnlock { get; }

    // 是否为关卡目标
    public bool IsLevelKey => IsKey;

    // 关卡目标引导延迟
    public float HintDelayTime => HintDelay;

    // 强制解锁
    public virtual void ForceSetUnlock () {
        // Clearing IsKey is what lets a subclass such as PlugUnit report IsUnlock as true.
        IsKey = false;
    }

    // 引导事件
    public abstract IEnumerator DoHint ();

    // 当关卡开始时，解锁所有机关
    public static void ResetLockState () {
        LockAllPlug = false;
    }

    // 是否锁住场景管道的移动（移动过程中锁住，不能点击下一个管道）
    protected static bool LockAllPlug = false;

}
