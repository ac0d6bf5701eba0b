/*
 * Plays the SoundKey sound, prefixed "Common:", when this body collides while moving at least
 * SpeedThredhold fast.
 */
using UnityEngine;

public class PlaySoundCollision : MonoBehaviour {
	public string SoundKey = null;
    Rigidbody2D m_Rig = null;
    public float SpeedThredhold = 1;
    // Use this for initialization
    void Start () {
        m_Rig = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The speed checked is this body's own velocity; without a Rigidbody2D no sound ever
        // plays.
        if (m_Rig == null || m_Rig.velocity.magnitude < SpeedThredhold)
        {
            return;
        }
        Common.PlaySoundEffect("Common:" + SoundKey);
    }
}
