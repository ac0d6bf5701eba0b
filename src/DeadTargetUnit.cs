/*
 * Inspector data for a hazard: the player finish type, the enemy death type, and whether the
 * hazard is destroyed on hit.
 */
using UnityEngine;

public class DeadTargetUnit : MonoBehaviour
{
	public bool IsDelet;
	public PlayerController.EFinishType PlayerFinishType;
	public EnemyController.EDeadType EnemyFinishType;
}
