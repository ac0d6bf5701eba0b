/*
 * Museum exhibit whose visibility follows ownership. Init shows the item only if it is owned and
 * no group member with a higher Index is owned, so a group displays its highest owned level; e.g.
 * with levels 1 to 3 and 1 and 2 owned, only 2 shows. Show reveals this item, hides the rest of
 * its group, plays its animations and spawns a two-second effect at each EffectPoint, or at itself
 * when there are none.
 */
using UnityEngine;

public class MuseumItemUnit : MonoBehaviour
{
    public MuseumConfig m_Config;
    [Space]
    public MuseumItemUnit[] GroupUnits;
    public Transform[] EffectPoint;

    //显示按钮的挂点
    public Transform ShowButtonRoot;

    public void Init()
    {
        // Without a data manager the active state is left as it is.
        if (MuseumDataManager.Instance == null)
            return;

        //检查是否已经拥有
        gameObject.SetActive(MuseumDataManager.Instance.CheckOwn(m_Config.Key));

        //检查相同索引下是否有更高level的物品显示出来
        foreach (var it in GroupUnits)
        {
            if (it.m_Config.Index > m_Config.Index)
            {
                if (MuseumDataManager.Instance.CheckOwn(it.m_Config.Key))
                {
                    gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
    public void Show()
    {
        gameObject.SetActive(true);
        foreach (var it in GroupUnits)
        {
            // The group may list this item itself, so it is skipped.
            if (it == this)
                continue;
            it.gameObject.SetActive(false);
        }
        Animation[] anims = gameObject.GetComponentsInChildren<Animation>();
        foreach (var item in anims)
        {
            item.Play();
        }
        //加载特效资源
        ParticleSystem loadPs = Resources.Load<ParticleSystem>("Particles/MuseumShow");
        if (EffectPoint.Length > 0)
        {
            foreach (var item in EffectPoint)
            {
                ParticleSystem ps = Instantiate(loadPs, item);
                ps.transform.localPosition = Vector3.zero;
                Destroy(ps.gameObject, 2);
            }
        }
        else
        {
            ParticleSystem ps = Instantiate(loadPs, transform);
            ps.transform.localPosition = Vector3.zero;
            Destroy(ps.gameObject, 2);
        }

        Common.PlaySoundEffect("Common:get");
    }
}
