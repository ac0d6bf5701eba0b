/*
 * Scrolls a RawImage's texture by moving its uvRect offset Speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRawUV : MonoBehaviour {

    public Vector2 Speed;

    private RawImage m_Raw;
    private Rect m_Rect;

    void Start()
    {
        m_Raw = gameObject.GetComponent<RawImage>();
    }

    void Update()
    {
        // uvRect is a struct, so it is copied, edited and assigned back.
        m_Rect = m_Raw.uvRect;
        m_Rect.x += Speed.x * Time.deltaTime;
        m_Rect.y += Speed.y * Time.deltaTime;

        m_Raw.uvRect = m_Rect;
    }
}
