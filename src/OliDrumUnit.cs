/*
 * Drum that explodes when a Hot-tagged object collides with it or enters its trigger. The
 * explosion spawns an effect, removes the drum and plays a sound. It then calls Dead with Fire on
 * every EnemyController the GameManager returns and finishes the player with Fire.
 */
using UnityEngine;
/// <summary>
/// 油桶
/// </summary>
public class OliDrumUnit : MonoBehaviour
{
    private void Explosion()
    {
        ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/baozha2"));
        ps.transform.position = transform.position;
        Destroy(ps.gameObject, ps.main.duration);
        Destroy(gameObject);
        Common.PlaySoundEffect("Common:boom");
        //烧死敌人
        var enemys = GameManager.Instance.GetLevelObjControllers<EnemyController>();
        foreach (var enemy in enemys)
        {
            enemy.Dead(EnemyController.EDeadType.Fire);
        }
        PlayerController.Instance.SetFinishState(PlayerController.EFinishType.Fire, false);
        Destroy(gameObject);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Hot"))
        {
            Explosion();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Hot"))
        {
            Explosion();
        }
    }
}
