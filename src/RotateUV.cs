/*
 * Each frame advances an angle by Speed degrees per second and passes it in radians to the
 * material's _Angle shader property.
 */
using UnityEngine;

public class RotateUV : MonoBehaviour {
    public MeshRenderer m_Renderer;
    private float m_Angle;
    public float Speed = 10;

    void Start(){
        if(m_Renderer == null){
            m_Renderer = gameObject.GetComponent<MeshRenderer>();
        }
    }
    // Update is called once per frame
    void Update () {
        m_Angle += Time.deltaTime * Speed;
        // Resets to 0 rather than subtracting 360, so any overshoot is dropped.
        if (m_Angle >= 360) {
            m_Angle = 0;
        }
        m_Renderer.material.SetFloat("_Angle", m_Angle * Mathf.Deg2Rad);
    }
}
