/*
 * Runs once per install. On its first start under a PlugUnit it tracks newGuide step 0 and saves a
 * flag. When that unit's OnUnlockMove fires, it tracks step 1.
 */
using UnityEngine;

public class LevelGuidMT : MonoBehaviour
{

    void Start()
    {
        if (PlayerPrefs.GetInt("_NewGuide_", 0) == 1)
            return;

        PlugUnit plugUnit = GetComponentInParent<PlugUnit>();
        if (plugUnit == null)
            return;

        RenveVanHelper.Track("newGuide", new object[] { 0 });

        plugUnit.OnUnlockMove += DoGuide;

        PlayerPrefs.SetInt("_NewGuide_", 1);
        PlayerPrefs.Save();
    } 

    void DoGuide()
    {
        RenveVanHelper.Track("newGuide", new object[] { 1 });
    }
}
