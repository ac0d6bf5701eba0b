/*
 * Caches the object's SortingGroup at Start; SetSortOrder then writes the given value to its
 * sortingOrder.
 */
using UnityEngine;

public class PlugSetSortOrder : MonoBehaviour
{
    private UnityEngine.Rendering.SortingGroup m_Sort;
    // Use this for initialization
    private void Start()
    {
        m_Sort = GetComponent<UnityEngine.Rendering.SortingGroup>();
    }
    private void SetSortOrder(int sort)
    {
        m_Sort.sortingOrder = sort;
    }
}
