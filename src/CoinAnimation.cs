/*
 * Moves a coin from a randomly shifted start to an end position over Duration. It then runs the
 * caller's callback, destroys the coin and plays a sound.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 角色爆金币动画
/// </summary>
public class CoinAnimation : MonoBehaviour {

    public float Duration = 0.5f;

    public float CircleRange = 100f;

    private System.Action OnEnd;

    /// <summary>
    /// 初始化动画参数
    /// </summary>
    public void Play(Vector3 startLocal, Vector3 endLocal, System.Action onEnd)
    {
        // Reseeds UnityEngine.Random's shared state from real time, so other code using Random
        // sees the new seed.
        Random.InitState((int)(Time.realtimeSinceStartup * 100));

        this.OnEnd = onEnd;
        // Shifts the start by a random point within radius CircleRange, then flattens both z
        // values to zero.
        startLocal += (Vector3)Random.insideUnitCircle * CircleRange;
        startLocal.z = 0;
        endLocal.z = 0;

        this.transform.localPosition = startLocal;

        StartCoroutine(_Motion(startLocal, endLocal));
    }

    private IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0;
        // The predicate runs once per frame: it places the coin, then advances time by
        // fixedDeltaTime. For example, Duration 0.5 and fixedDeltaTime 0.02 give 25 frames.
        yield return new WaitWhile(() =>
        {
            this.transform.localPosition = Vector3.Lerp(start, end, time / Duration);
            time += Time.fixedDeltaTime;
            return time < Duration;
        });

        if (OnEnd != null)
        {
            OnEnd();
        }

        Destroy(gameObject);

        Common.PlaySoundEffect("Common:goldfly");
    }
}
