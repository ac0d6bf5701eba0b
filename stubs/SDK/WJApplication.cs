// Stand-in for WJApplication (company SDK base of the game's first scene object): its Awake calls SuperOnAwake.
using UnityEngine;

public class WJApplication : MonoBehaviour
{
    private void Awake()
    {
        SuperOnAwake();
    }

    protected virtual void SuperOnAwake()
    {
    }
}
