/*
 * Opens an exit after a "Plug"-tagged body leaves its trigger: 0.2 s later it plays every listed
 * Animation and activates every listed object.
 */
using UnityEngine;

public class PlugExitUnit : MonoBehaviour 
{
    public Animation[] m_PlayAnimations;
    public GameObject[] m_ActiveObjs;

    private bool b_CaneOpen = false;
	
	private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null)
        {
            return;
        }
        if (collision.attachedRigidbody.gameObject.CompareTag("Plug"))
        {
            // A plug still overlapping during the 0.2 s wait clears the flag, so the exit does not
            // open.
            b_CaneOpen = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.attachedRigidbody == null)
        {
            return;
        }
        if (collision.attachedRigidbody.gameObject.CompareTag("Plug"))
        {
            b_CaneOpen = true;
            Invoke("CheckOpen", 0.2f);
        }
    }
    /// <summary>
    /// Runs again after every later plug exit and replays the animations each time.
    /// </summary>
    void CheckOpen()
    {
        if (!b_CaneOpen)
        {
            return;
        }
        foreach(Animation ani in m_PlayAnimations)
        {
            ani.Play();
        }
        foreach(GameObject obj in m_ActiveObjs)
        {
            obj.SetActive(true);
        }
    }
}
