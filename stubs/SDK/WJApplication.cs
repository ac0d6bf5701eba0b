// Stand-in for WJApplication (company SDK base of the game's first scene object): its Awake keeps the
// object (and the managers the game adds to it) across scene loads and calls SuperOnAwake.
using UnityEngine;

public class WJApplication : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SuperOnAwake();
    }

    protected virtual void SuperOnAwake()
    {
    }
}
