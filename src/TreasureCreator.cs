/*
 * Editor helper that fills a circular area with copies of coins and diamonds. Its Spawn
 * context-menu entry first deletes all children, then scatters m_CoinNum coins followed by
 * m_DiamondNum diamonds around the object. Clear only deletes the children. The gizmo draws a
 * circle of radius m_SpawnRange to show the area.
 */
using UnityEngine;

public class TreasureCreator : MonoBehaviour {

    public SpriteRenderer[] Obj_Coin;
    public SpriteRenderer[] Obj_Diamond;

    [Range (0f, 2f)]
    public float m_SpawnRange = 0.5f;
    public int m_CoinNum = 50;
    public int m_DiamondNum = 10;
    public Color m_GizmosColor = Color.green;

    // --------------------实现方法------------------
    private void Spawn () {
        // Coins, then diamonds, each a random look of its kind, scattered within m_SpawnRange as
        // children: level targets the hero collects, bodies on the Treature layer.
        for (int i = 0; i < m_CoinNum + m_DiamondNum; i++) {
            // The index picks the kind: with 50 coins and 10 diamonds, i from 0 to 49 picks coins
            // and 50 to 59 picks diamonds.
            SpriteRenderer[] looks = i < m_CoinNum ? Obj_Coin : Obj_Diamond;
            SpriteRenderer treasure = Instantiate (looks[Random.Range (0, looks.Length)], transform);
            // insideUnitCircle gives an XY offset shorter than 1, scaled here to at most
            // m_SpawnRange.
            treasure.transform.position = transform.position + (Vector3) (Random.insideUnitCircle * m_SpawnRange);
            treasure.gameObject.layer = LayerMask.NameToLayer ("Treature");
            treasure.gameObject.AddComponent<Rigidbody2D> ();
            treasure.gameObject.AddComponent<BoxCollider2D> ();
            treasure.gameObject.AddComponent<LevelTargetUnit> ();
        }
    }



    [ContextMenu ("Spawn")]
    private void PreSpawn () {
        ClearChild ();
        Spawn ();
    }




    [ContextMenu ("Clear")]
    private void ClearChild () {
        // Walks backward because each DestroyImmediate removes a child at once and shifts the
        // later indices.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate (transform.GetChild (i).gameObject);
        }
    }




    // 绘制Gizmo
    private void OnDrawGizmos () {
        float addDegree = 0.1f;
        Matrix4x4 matrix = Gizmos.matrix;
        // The circle is built in the local XZ plane; the 90° turn about X lays it into the
        // object's XY plane.
        Gizmos.matrix = Matrix4x4.TRS (transform.position, transform.rotation * Quaternion.AngleAxis (90f, Vector3.right), Vector3.one);
        Color color = Gizmos.color;
        Gizmos.color = m_GizmosColor;
        Vector3 old = Vector3.zero;
        Vector3 first = Vector3.zero;
        // Steps of 0.1 rad give about 63 points; the line after the loop joins the last point back
        // to the first to close the circle.
        for (float degree = 0f; degree < 6.28318548f; degree += addDegree) {
            float px = m_SpawnRange * Mathf.Cos (degree);
            float pz = m_SpawnRange * Mathf.Sin (degree);
            Vector3 now = new Vector3 (px, 0f, pz);
            if (degree == 0f) {
                first = now;
            } else {
                Gizmos.DrawLine (old, now);
            }
            old = now;
        }
        Gizmos.DrawLine (first, old);
        Gizmos.color = color;
        Gizmos.matrix = matrix;
    }
}
