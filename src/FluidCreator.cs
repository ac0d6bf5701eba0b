/*
 * Editor tool that fills an area with fluid drop prefabs as children. The Spawn context entry
 * clears existing children, then places m_SpawnNum drops at random in a box for gas or a disc for
 * liquids, each destroyed after m_FluidLifeTime. OnDrawGizmos draws the same box or disc in the
 * scene view so the area can be sized before spawning.
 */
using UnityEngine;


/// <summary>
/// 液体生成器
/// </summary>
public class FluidCreator : MonoBehaviour
{
    public enum EGasType
    {
        Green,
        Blue
    }
    public EGasType m_GasType;

    public FluidUnit.State m_FluidState = FluidUnit.State.Water;

    /// <summary>
    /// Radius of the liquid spawn disc.
    /// </summary>
    [Range(0, 2)]
    public float m_SpawnRange = .5f;
    public int m_SpawnNum = 50;

    [Header("Gas")]
    public float m_SpawnWidth = 1;
    public float m_SpawnHeigh = 1;

    public float m_FluidLifeTime = 3;

    public Color m_GizmosColor = Color.green;

    private void Spawn()
    {
        // One drop prefab per state under ObjectItem. Gas fills the box and takes its type's colour;
        // liquids fill the circle. Each drop is a child and lives m_FluidLifeTime.
        GameObject prefab = Resources.Load<GameObject>("ObjectItem/" + m_FluidState);
        for (int i = 0; i < m_SpawnNum; i++)
        {
            GameObject drop = Instantiate(prefab, transform);
            Vector3 offset;
            if (m_FluidState == FluidUnit.State.Gas)
            {
                // Random.Range(-w, w) / 2 spans half the size each side; e.g. width 1 gives x in
                // [-0.5, 0.5], matching the gizmo box.
                offset = new Vector3(Random.Range(-m_SpawnWidth, m_SpawnWidth) / 2, Random.Range(-m_SpawnHeigh, m_SpawnHeigh) / 2, 0);
                drop.GetComponent<SpriteRenderer>().color = m_GasType == EGasType.Green ? Color.green : Color.blue;
            }
            else
            {
                offset = Random.insideUnitCircle * m_SpawnRange;
            }
            drop.transform.position = transform.position + offset;
            Destroy(drop, m_FluidLifeTime);
        }
    }

    private void Stop()
    {
        enabled = false;
    }
    private void OnDrawGizmos()
    {
        if (m_FluidState == FluidUnit.State.Gas)
        {
            Gizmos.color = m_GizmosColor;
            Gizmos.DrawWireCube(transform.position, new Vector3(m_SpawnWidth, m_SpawnHeigh, 0));
        }
        else
        {
            ///使用Matrix模拟2D圆
            float detla = .1f;
            Matrix4x4 oldMatrix = Gizmos.matrix;
            // The circle is built in the XZ plane and turned 90° about X into the view plane;
            // matrix and colour are restored afterwards so other gizmos are unaffected.
            Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation * Quaternion.AngleAxis(90, Vector3.right), Vector3.one);
            Color old = Gizmos.color;
            Gizmos.color = m_GizmosColor;
            Vector3 lastPos = Vector3.zero;
            Vector3 firstPos = Vector3.zero;
            // Steps of 0.1 rad give points at 0 to 6.2, 63 in all; the line after the loop closes
            // the gap back to the first point.
            for (float i = 0; i < Mathf.PI * 2; i += detla)
            {
                float x = m_SpawnRange * Mathf.Cos(i);
                float y = m_SpawnRange * Mathf.Sin(i);
                Vector3 pos = new Vector3(x, 0, y);
                if (i == 0)
                {
                    firstPos = pos;
                }
                else
                {
                    Gizmos.DrawLine(lastPos, pos);
                }
                lastPos = pos;
            }
            Gizmos.DrawLine(firstPos, lastPos);
            Gizmos.color = old;
            Gizmos.matrix = oldMatrix;
        }

    }

    [ContextMenu("Spawn")]
    void PreSpawn()
    {
        ClearChild();
        Spawn();
    }
    [ContextMenu("Clear")]
    void ClearChild()
    {
        // Runs backwards because DestroyImmediate removes the child at once and would shift later
        // indices.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
}
