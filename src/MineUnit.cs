/*
 * Mine that goes off when a body on the Character layer touches it: an Enemy dies by fire, the
 * Player finishes with Fire, and any other character still sets it off. It then spawns an
 * explosion at the first contact point, removes itself and plays a sound.
 */
using UnityEngine;
/// <summary>
/// 地雷
/// </summary>
public class MineUnit : MonoBehaviour
{
   private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.rigidbody == null || collision.rigidbody.gameObject.layer != LayerMask.NameToLayer("Character"))
        {
            return;
        }
        switch (collision.rigidbody.gameObject.tag)
        {
            case "Enemy":
                collision.rigidbody.gameObject.GetComponent<EnemyCommonUnit>().Dead(EnemyController.EDeadType.Fire);
                break;
            case "Player":
                collision.rigidbody.gameObject.GetComponent<PlayerController>().SetFinishState(PlayerController.EFinishType.Fire, false);
                break;
        }
        ParticleSystem ps = Instantiate(Resources.Load<ParticleSystem>("Particles/baozha"));
        ps.transform.position = collision.contacts[0].point;
        Destroy(ps.gameObject, ps.main.duration);
        Destroy(gameObject);
        Common.PlaySoundEffect("Common:boom");
    }
}
