/*
 * Level target that reports AddValue to the GameManager whenever it is destroyed, if
 * IsAddDeletValue is set. Contact with a body on the Lava layer destroys it once, with an optional
 * effect; OnDestroy does the reporting whatever the cause.
 */
using UnityEngine;
/// <summary>
/// 目标物体
/// </summary>
public class LevelTargetUnit : MonoBehaviour
{
    public int AddValue = 1;
    public bool IsAddDeletValue = true;
    public bool ShowEffect = true;
    private bool b_IsDelet;
    private void OnDestroy()
    {
        if (GameManager.Instance != null && IsAddDeletValue)
        {
            GameManager.Instance.DestroyLevelTarget(AddValue);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Stops a second lava contact before the deferred Destroy from spawning another effect.
        if (b_IsDelet)
            return;
        if (collision.rigidbody != null && collision.rigidbody.gameObject.layer == LayerMask.NameToLayer("Lava"))
        {
            b_IsDelet = true;
            if (ShowEffect)
            {
                ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/huoyan"));
                ps.transform.position = transform.position;
                Destroy(ps.gameObject, ps.main.duration);
            }
            Destroy(gameObject);
        }
    }
}
