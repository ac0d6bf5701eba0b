/*
 * Whenever gizmos are drawn, sets the BoxCollider2D size to the SpriteRenderer size, and does
 * nothing unless both exist.
 */
using UnityEngine;

public class SpriteRAutoCollider : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        SpriteRenderer spriteRen = GetComponent<SpriteRenderer>();
        BoxCollider2D boxCollider2D = GetComponent<BoxCollider2D>(); 
        if (spriteRen == null||boxCollider2D==null)
        {
            
            return;
        }

        boxCollider2D.size = spriteRen.size;
    }
}
