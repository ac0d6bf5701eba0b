// Stand-in for WJApplication (company SDK base of the game's first scene object): the application object,
// kept across scene loads (the game's managers sit on it and it gets the app's focus changes); its Awake
// calls SuperOnAwake.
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
