/*
 * Forwards animation events to Target by method name. It uses Invoke with zero delay.
 */
using UnityEngine;

public class AnimationEventInvoke : MonoBehaviour {
	
	public MonoBehaviour Target;
	public string TargetType;

	public void DoEvent(string methodName)
	{
		Target.Invoke(methodName, 0);
	}

	[ContextMenu("Init Target")]
	void InitTarget()
	{
		// Swaps Target for the component named TargetType on Target's own GameObject. The cast
		// gives null if that component is not a MonoBehaviour.
		Target = Target.gameObject.GetComponent(TargetType) as MonoBehaviour;
	}

}
