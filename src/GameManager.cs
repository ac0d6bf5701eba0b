/*
 * Runs a level scene made of one or more sub-level roots played in sequence. SetConfigToLoadScene
 * stores a LevelConfig statically so it survives the scene load, and Awake in the new scene reads
 * it to set gravity. Start resets state and, outside GameScene, places the player and camera and
 * begins the entry walk. CheckLevelTarget makes the player move, advances to the next root or ends
 * the game, and GameOver plays an exit walk before raising OnGameOver. Every level-object lookup
 * goes through m_NowIndex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : PBase {
	#region Binding
	[Header("Binding")]
	[SerializeField] GameObject[] m_LevelRoot;
	public PlugUnitBase[] m_PlugHintStep;
	#endregion

	/// <summary>
	/// Static, but SuperStart resets it to 0 for each level scene.
	/// </summary>
	static int m_NowIndex = 0;
	public static LevelConfig CurrentLevel = null;

	public static GameManager Instance { get; private set; }

	public int LevelTotalCount { get { return m_LevelRoot.Length; } }
	public int NowLevelIndex { get { return m_NowIndex < 0 ? 0 : m_NowIndex; } }

	public int MaxLevelIndex { get { return m_LevelRoot.Length; } }
	public bool IsGameOver { get; private set; }
	public float GameTime { get; private set; }

	public bool IsWin { get; private set; }
	public bool IsNowLevelHint { get; private set; }

	int destroyTreatureCount = 0;

	public static bool IsShowHint = false;

	public System.Action OnGameStart;
	public System.Action OnLevelFinish;
	public System.Action<bool> OnGameOver;
	public System.Action OnPlugMove;

	public System.Action OnHintStart;
	public System.Action OnHintOver;

	protected override void SuperAwake() {
		base.SuperAwake();
		Instance = this;
		
		if (CurrentLevel != null && CurrentLevel.IsLowGravity) {
			// -1.635 equals -9.81 divided by 6.
			Physics2D.gravity = new Vector2(0, -1.635f);
		} else {
			Physics2D.gravity = new Vector2(0, -9.81f);
		}
	}

	protected override void SuperStart() {
		base.SuperStart();
		IsGameOver = false;
		IsWin = false;
		// The static hint request is copied here and cleared in _GameStartMovement, so it covers
		// one level start.
		IsNowLevelHint = IsShowHint;
		PlugUnitBase.ResetLockState();
		m_NowIndex = 0;

		GameTime = 0;

		if (SceneManager.GetActiveScene().name != "GameScene") {
			PlayerController.Instance.SetStartPoint(GetLevelObjTransform("PlayerSpawnPoint"));
			var p = GetLevelObjTransform("CameraPoint").position;
			// Only x and y come from CameraPoint; z is fixed at -10.
			p.z = -10;
			Camera.main.transform.position = p;
			StartCoroutine(_GameStartMovement());
		}
	}

	/// <summary>
	/// Returns the operation only when isAsync is true; a synchronous load returns null.
	/// </summary>
	public static AsyncOperation SetConfigToLoadScene(LevelConfig config, bool isAsync = false) {
		AsyncOperation t = null;
		CurrentLevel = config;
		if (isAsync) {
			t = SceneManager.LoadSceneAsync(CurrentLevel.SceneName, LoadSceneMode.Single);
		} else {
			SceneManager.LoadScene(CurrentLevel.SceneName, LoadSceneMode.Single);
		}

		return t;
	}

	void Update() {
		 GameTime += Time.deltaTime;
	}

	public void GameStart() {
		IsGameOver = false;
		if (OnGameStart != null) {
			OnGameStart();
		}
	}

	IEnumerator _GameStartMovement() {
		var startPoint = GetLevelObjTransform("PlayerStartPoint");
		if (startPoint != null) {
			PlayerController.Instance.MoveToPoint(startPoint);
			yield return new WaitWhile(() => PlayerController.Instance.IsMoveToPoint);
		}
		if (IsShowHint) {
			yield return new WaitForSeconds(0.5f);
			IsShowHint = false;
			StartCoroutine(ShowHintStep());
		}
	}

	private void OnDestroy() {
		StopAllCoroutines();
		HideAds();
	}

	public void GameOver(bool win) {
		IsWin = win;
		StartCoroutine(_GameOverMovement(win));
	}



	/// <summary>
	/// IsGameOver is set at once so target checks and damage stop reacting. On a win with an end
	/// point, the player walks there after 2 s, and the wait ends on arrival or after 5 s;
	/// otherwise the wait is 1.5 s.
	/// </summary>
	IEnumerator _GameOverMovement(bool win) {
		IsGameOver = true;
		var endPoint = GetLevelObjTransform("PlayerEndPoint");
		if (win && endPoint != null) {
			yield return new WaitForSeconds(2);
			PlayerController.Instance.MoveToPoint(endPoint);
			float duration = 5;
			yield return new WaitUntil(() => {
				duration -= Time.deltaTime;
				return !PlayerController.Instance.IsMoveToPoint || duration <= 0;
			});
		} else {
			yield return new WaitForSeconds(1.5f);
		}

		if (OnGameOver != null) {
			OnGameOver(win);
		}
	}

	public void CheckLevelTarget(float delay) {
		// Invoke finds its target by name, so the delayed check has a name of its own.
		Invoke("CheckLevelTargetDelayed", delay);
	}

	void CheckLevelTargetDelayed() {
		CheckLevelTarget();
	}

	public void CheckLevelTarget() {
		if (IsGameOver) {
			return;
		}

		// A root with no ILevelTarget counts as finished.
		bool finish = true;
		var targetControllers = GetLevelObjControllers<ILevelTarget>();
		foreach (var controller in targetControllers) {
			if (!controller.IsUnlock) {
				finish = false;
				break;
			}
		}

		if (finish && PlayerController.Instance != null) {
			// While the player is not yet unlocked, a completed target set only starts a 2 s happy
			// run; the level finishes on a call made once the player is unlocked.
			if (!PlayerController.Instance.IsUnlock) {
				PlayerController.Instance.StartMove(2.0f, PlayerController.EMoveType.RunHappy);
			} else {
				var door = GetLevelObjTransform("Door");
				if (door != null) {
					door.GetComponent<Animation>().Play();
				}
				PlayerController.Instance.SetWinState();
				// With 3 roots, indices 0 and 1 move on to the next root, and index 2 ends the
				// game as a win.
				if (m_NowIndex < m_LevelRoot.Length - 1) {
					StartCoroutine(CheckNextLevel());
				} else {
					GameOver(true);
				}

				if(OnLevelFinish != null) {
					OnLevelFinish();
				}
			}
		}
	}

	IEnumerator CheckNextLevel() {
		yield return new WaitForSeconds(2f);
		// The index advances before the lookup, so PlayerStartPoint comes from the next root. The
		// camera follows during the walk and returns to Lerp on arrival.
		m_NowIndex++;
		PlayerController.Instance.MoveToPoint(GetLevelObjTransform("PlayerStartPoint"));
		CameraController.Instance.MotionState = CameraController.EState.Follow;
		yield return new WaitWhile(() => PlayerController.Instance.IsMoveToPoint);
		CameraController.Instance.MotionState = CameraController.EState.Lerp;
	}

	public IEnumerator ShowHintStep() {
		if (OnHintStart != null) {
			OnHintStart();
		}
		// Each hint coroutine is awaited in turn; null entries are skipped, and the loop stops
		// before the last entry.
		for (int i = 0; i < m_PlugHintStep.Length - 1; i++) {
			if (m_PlugHintStep[i] != null) {
				yield return m_PlugHintStep[i].DoHint();
			}
		}

		if (OnHintOver != null) {
			OnHintOver();
		}
	}

	public void DestroyLevelTarget(int addValue) {
		if (IsGameOver){
			return;
		}
		destroyTreatureCount += addValue;
		// Example: adds of 5, 5 and 5 reach 15 and the player loses; the counter is never lowered.
		if (destroyTreatureCount >= 15) {
			PlayerController.Instance.SetFinishState(PlayerController.EFinishType.Lose, false);
		}
	}

	List<int> List_PlugSequence = new List<int>();
	public void AddPlugSequence(int? index = null) {
		if (index != null) {
			List_PlugSequence.Add((int)index);
		}
		if(OnPlugMove != null) {
			OnPlugMove();
		}
	}

	/// <summary>
	/// For example, indices 3 and 1 give "3;1;", with a trailing separator.
	/// </summary>
	public string GetPlugSequence() {
		string sequence = string.Empty;

		List_PlugSequence.ForEach((x) => {
			sequence += x + ";";
		});

		return sequence;
	}

	#region LevelObjController

	public T GetLevelObjController<T>() {
		return m_LevelRoot[m_NowIndex].GetComponentInChildren<T>();
	}

	public T[] GetLevelObjControllers<T>() {
		return m_LevelRoot[m_NowIndex].GetComponentsInChildren<T>();
	}

	public Transform GetLevelObjTransform(string name) {
		// Transform.Find looks only at direct children or a slash-separated path, not the whole
		// hierarchy.
		if (m_LevelRoot == null || m_LevelRoot[m_NowIndex] == null) {
			return null;
		}
		return m_LevelRoot[m_NowIndex].transform.Find(name);
	}

	#endregion

	bool b_ShowBanner = true;

	/// <summary>
	/// A repeating call every 2 s, which OnBannerShow skips while the flag is cleared.
	/// </summary>
	public void ShowBannerAds() {
		b_ShowBanner = true;
		InvokeRepeating("OnBannerShow", 0, 2);
	}

	public void HideBannerAds() {
		b_ShowBanner = false;
		WJUtils.HideAds();
	}

	protected void OnBannerShow() {
		if (!b_ShowBanner) {
			return;
		}
		base.OnBannerShow();
	}
}
