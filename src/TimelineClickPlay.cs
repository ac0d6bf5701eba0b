/*
 * Restarts a paused timeline when this object is clicked or dragged far enough. It does this by
 * setting the director's root playable speed back to 1, undoing the 0 set by the pause clip.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.EventSystems;

public class TimelineClickPlay : MonoBehaviour,IPointerClickHandler,IDragHandler, IBeginDragHandler,IEndDragHandler {
    public PlayableDirector targetDirector;

    public void OnBeginDrag(PointerEventData eventData) {
        return;
    }

    public void OnDrag(PointerEventData eventData) {
        if(targetDirector == null){
            return;
        }
        // Projects the drag onto the object's left direction: with right along +x, moving from x
        // 300 to x 200 gives 100, while dragging right gives a negative value.
        float drag = Vector2.Dot(eventData.position - eventData.pressPosition, -transform.right);
        if(drag > GameSetting.PlugDragThredhold){
            Unlock();
        }
    }

    public void OnEndDrag(PointerEventData eventData){
        return;
    }

	public void OnPointerClick(PointerEventData eventData) {
        if(targetDirector == null){
            return;
        }
        Unlock();
    }

    /// <summary>
    /// Assumes the director's graph has been created and has a root playable at index 0.
    /// </summary>
    void Unlock(){
        targetDirector.playableGraph.GetRootPlayable(0).SetSpeed(1);
    }
}
