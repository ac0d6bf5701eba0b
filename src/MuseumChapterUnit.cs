/*
 * Holds the museum item units of one chapter, set in the inspector.
 */
using UnityEngine;

public class MuseumChapterUnit : MonoBehaviour
{
    public MuseumItemUnit[] ItemUnit;
}
