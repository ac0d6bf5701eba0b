/*
 * Fire that goes out after 15 trigger entries from bodies on the Water layer, deactivating itself
 * and, when it is a level key, asking the GameManager to re-check targets.
 */
using UnityEngine;

public class FireUnit : MonoBehaviour, ILevelTarget
{
    [SerializeField]
    private bool IsKey;
    public bool IsUnlock
    {
        get
        {
            // Non-key fires never block; a key fire unlocks once it is deactivated.
            if (!IsKey)
                return true;
            return IsKey && !gameObject.activeSelf;
        }
    }

    public bool IsLevelKey
    {
        get
        {
            return IsKey;
        }
    }

    private int waterCount;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.attachedRigidbody == null)
        {
            return;
        }
        if (collision.attachedRigidbody.gameObject.layer == LayerMask.NameToLayer("Water"))
        {
            // Counts entries, not distinct drops; a drop that leaves and comes back counts again.
            waterCount++;
            if (waterCount >= 15)
            {
                gameObject.SetActive(false);
                if (IsKey)
                {                   
                    GameManager.Instance.CheckLevelTarget();
                }
                    
            }
        }
    }
    private void OnDrawGizmos()
    {
        if (IsKey)
            Gizmos.DrawIcon(transform.position, "LevelTarget", false);
    }
}
