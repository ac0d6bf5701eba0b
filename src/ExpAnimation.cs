/*
 * Sets a label's text and slides the object from start to end over Duration. It then invokes the
 * callback and destroys its own GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExpAnimation : MonoBehaviour {

    public float Duration = 0.5f;

    public Text Label_txt;

    private System.Action OnEnd;

    /// <summary>
    /// 初始化动画参数
    /// </summary>
    public void Play(string txt, Vector3 startLocal, Vector3 endLocal, System.Action onEnd)
    {
        Label_txt.text = txt;

        this.OnEnd = onEnd;
        startLocal.z = 0;
        endLocal.z = 0;
        this.transform.localPosition = startLocal;

        StartCoroutine(_Motion(startLocal, endLocal));
    }

    private IEnumerator _Motion(Vector3 start, Vector3 end)
    {
        float time = 0;
        // Each frame the object is placed by Lerp, and then time advances by fixedDeltaTime. The
        // move lasts about Duration divided by fixedDeltaTime frames, whatever the real frame
        // time.
        yield return new WaitWhile(() =>
        {
            this.transform.localPosition = Vector3.Lerp(start, end, time / Duration);
            time += Time.fixedDeltaTime;
            return time < Duration;
        });

        if (OnEnd != null)
        {
            OnEnd();
        }

        Destroy(gameObject);
    }
}
