/*
 * A singleton camera with three modes. Stop clears the follow offset. Follow tracks the player
 * horizontally once the player passes 80% of the screen width. Lerp eases toward the level's
 * CameraPoint, then switches to Stop and starts the game.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public enum EState
	{
		Stop,
		Follow,
		Lerp,
	}
	public static CameraController Instance { get; private set; }
	public EState MotionState = EState.Stop;
	private Vector3? nextPos;
	private float? deltaX;

	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	// Update is called once per frame
	void Update()
	{
		switch (MotionState)
		{
			case EState.Stop:
				{
					deltaX = null;
				}
				break;
			case EState.Follow:
				{
					if (Camera.main.WorldToScreenPoint(PlayerController.Instance.transform.position).x / Screen.width >= 0.8f)
					{
						if (deltaX == null)
						{
							// The offset is captured on the first frame past the threshold and
							// kept until Stop clears it, so the player stays at the same screen x.
							deltaX = transform.position.x - PlayerController.Instance.transform.position.x;
						}
						var temp = transform.position;
						temp.x = PlayerController.Instance.transform.position.x + deltaX.Value;
						transform.position = temp;
					}
				}
				break;
			case EState.Lerp:
				{
					if (nextPos == null)
					{
						var temp = GameManager.Instance.GetLevelObjTransform("CameraPoint").position;
						// Forces the camera depth to -10, whatever z the point itself has.
						temp.z = -10;
						nextPos = temp;
					}
					transform.position = Vector3.Lerp(transform.position, nextPos.Value, Time.deltaTime * GameSetting.CameraLerpSpeed);
					if (Vector3.Distance(transform.position, nextPos.Value) < 0.01f)
					{
						nextPos = null;
						MotionState = EState.Stop;
						GameManager.Instance.GameStart();
					}
				}
				break;
		}
	}
}
