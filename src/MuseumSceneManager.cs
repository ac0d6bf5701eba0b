/*
 * Runs the museum scene. Awake collects the camera stop points from the children of the
 * "CameraPoints" object. Two coroutines then build the chapter prefabs and their item units and
 * spawn the tourists, one frame later. Static start settings, filled by SetMuseumAward or
 * SetMuseumTourist before the scene loads, decide where the camera starts and whether the
 * interview or tourist show opens; OnSceneUnloaded clears them again. IsMove is a flag held while
 * a scripted camera motion runs: MoveTo sets it and clears it on arrival. IsInitOver turns true at
 * the end of CreatMap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MuseumSceneManager : MonoBehaviour
{
	public enum EStartMode
	{
		Normal,
		Interview,
		Tourist
	}

	const float DEFAULT_CAMERA_SIZE = 11f;

	public static MuseumSceneManager Instance
	{
		get;
		private set;
	}

	public static int InterViewChapter
	{
		get;
		private set;
	}

	public static EStartMode StartType
	{
		get
		{
			return m_StartType;
		}
	}

	public static LevelConfig NextLevelConfig
	{
		get;
		private set;
	}

	public static string ShowAwardKey
	{
		get;
		private set;
	}

	public static TouristConfig ShowTouristConfig
	{
		get;
		private set;
	}

	public bool IsInitOver
	{
		get;
		private set;
	}

    public GameObject InterviewRoot;

    public string[] ChapterName;

    public float MoveSpeed = 10f;

    public float SizeDuration = 1f;

    [Space]
    public GameObject TouristShowRoot;

    /// <summary>
    /// Ordered as the children of "CameraPoints": index 0 is the start position and the last one
    /// the far end, and ClampCameraPosition uses both as the x limits.
    /// </summary>
    private Transform[] CameraPoints;

    private List<GameObject> List_Tourist = new List<GameObject>();
	public IList<GameObject> Tourists
	{
		get
		{
			return List_Tourist.AsReadOnly();
		}
	}

    /// <summary>
    /// Holds every chapter unit except the first one built, so List_Chapter[k] comes from
    /// ChapterName[k + 1].
    /// </summary>
    private List<GameObject> List_Chapter = new List<GameObject>();

    private List<MuseumItemUnit> List_Units = new List<MuseumItemUnit>();
	public IList<MuseumItemUnit> Units
	{
		get
		{
			return List_Units.AsReadOnly();
		}
	}

    public bool IsMove
    {
        get;
        private set;
    }

    private static EStartMode m_StartType = EStartMode.Normal;
	private Coroutine Co_MoveTo;

	static float TestLoadTime;
	static float TestInitTime;
	public static void DebugLoadTime()
	{
		TestLoadTime = Time.realtimeSinceStartup;
	}

	private void Awake()
    {
		Instance = this;
		IsInitOver = false;
		SceneManager.sceneUnloaded += OnSceneUnloaded;

		IsMove = false;
		var points = GameObject.Find("CameraPoints").transform;
        CameraPoints = new Transform[points.childCount];
        for (int i = 0; i < CameraPoints.Length; i++)
        {
            CameraPoints[i] = points.GetChild(i);
        }
        Camera.main.transform.position = CameraPoints[0].position;

		TestInitTime = Time.realtimeSinceStartup;
		StartCoroutine(CreatMap());
		StartCoroutine(CreatTourist());
	}

    /// <summary>
    /// 根据章节生成物件 - 异步操作，在StartCoroutine生成后运行
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreatMap()
	{
		// Building starts one frame after Awake, once the first frame's Start and Update calls
		// have run.
		yield return null;
		for (int i = 0; i < ChapterName.Length; i++)
        {
            var unit = Instantiate(Resources.Load<MuseumChapterUnit>("Museum/" + ChapterName[i]), transform);
			if(i>0)
			{
				List_Chapter.Add(unit.gameObject);
			}
			List_Units.AddRange(unit.ItemUnit);
		}
		// Units are sorted by their config Index and initialised in that order, whatever chapter
		// they came from.
		List_Units.Sort((x, y) => x.m_Config.Index.CompareTo(y.m_Config.Index));
		List_Units.ForEach(x => x.Init());

		switch (m_StartType)
		{
			case EStartMode.Interview:
				// InterViewChapter indexes List_Chapter, which skips the first chapter unit; the
				// camera zooms in to size 6 and IsMove is set and left set.
				Camera.main.transform.position = List_Chapter[InterViewChapter].transform.Find("CameraPoint").position;
				InterviewRoot.transform.position = List_Chapter[InterViewChapter].transform.Find("InterviewPoint").position;
				InterviewRoot.SetActive(true);
				Camera.main.orthographicSize = 6f;
				IsMove = true;
				break;
			case EStartMode.Tourist:
				TouristShowRoot.SetActive(true);
				Camera.main.transform.position = TouristShowRoot.transform.Find("CameraPoint").position;
				Camera.main.orthographicSize = 9f;
				break;
			case EStartMode.Normal:
				Camera.main.orthographicSize = DEFAULT_CAMERA_SIZE;
				break;
		}

		if (ShowAwardKey != string.Empty)
		{
			foreach (var unit in List_Units)
			{
				if (unit.m_Config.Key == ShowAwardKey)
				{
					// The award item is hidden now and shown one second later by WaitShowAward;
					// only the first matching unit is used.
					unit.gameObject.SetActive(false);
					if (m_StartType == EStartMode.Normal)
					{
                        var chapter = LevelSetting.Instance.GetLevelChapter(unit.m_Config.UnlockLevel);
                        // Each camera point covers two chapters: chapter index 5 gives point 2,
                        // and the clamp keeps large indexes on the last point, e.g. index 9 with
                        // four points gives 3.
                        int index = Mathf.Clamp(chapter.ChapterIndex / 2, 0, CameraPoints.Length - 1);
                        Camera.main.transform.position = CameraPoints[index].position;
					}

					StartCoroutine(WaitShowAward(unit));
					break;
				}
			}
		}

		IsInitOver = true;
	}

    /// <summary>
    /// 创建游客 - 异步操作，在StartCoroutine生成后运行
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreatTourist()
	{
		yield return null;
		foreach (var config in MuseumSetting.Instance.TouristConfigs)
		{
			if(MuseumDataManager.Instance.CheckTourist(config.Key))
			{
				// Owned tourists walk: they spawn at a fixed position with the moveSpeed parameter
				// at 1.
				var tourist = Instantiate(Resources.Load<GameObject>("Museum/Tourist/"+ config.Key));
				tourist.name = config.Key;
                tourist.transform.position = new Vector3(-15.4f, -1f, 0f);
				List_Tourist.Add(tourist);
				tourist.gameObject.GetComponentInChildren<Animator>().SetFloat("moveSpeed", 1f);
			}
			else if (ShowTouristConfig != null && config.Key == ShowTouristConfig.Key)
			{
				var tourist = Instantiate(Resources.Load<GameObject>("Museum/Tourist/" + config.Key));
				tourist.name = config.Key;
				tourist.transform.position = new Vector3(-15.4f, -1f, 0f);
				List_Tourist.Add(tourist);
				// A tourist being shown but not yet owned is placed standing still, with its
				// Animation stopped and moveSpeed 0.
				tourist.gameObject.GetComponent<Animation>().Stop();
				tourist.gameObject.GetComponentInChildren<Animator>().SetFloat("moveSpeed", 0f);
			}
		}
	}

    private IEnumerator WaitShowAward(MuseumItemUnit item)
    {
        // The lock goes back to what it was, so an interview keeps its camera.
        bool isMove = IsMove;
        IsMove = true;
        yield return new WaitForSeconds(1f);
        item.Show();
        IsMove = isMove;
    }

    /// <summary>
    /// 第一次进馆镜头移动 - 异步操作，在StartCoroutine生成后运行
    /// </summary>
    /// <returns></returns>
    public IEnumerator FirstShowCameraMotion()
    {
        IsMove = true;
        yield return StartCoroutine(MoveTo(CameraPoints[CameraPoints.Length - 1].position, 0f));
        // MoveTo lets go of the lock when it arrives; the tour holds it until it is over.
        IsMove = true;
        yield return new WaitForSeconds(1f);
        Camera.main.transform.position = CameraPoints[CameraPoints.Length - 1].position;

        // The pan back takes one second per camera point, e.g. five points give a five-second
        // linear pan from the last point to the first.
        float duration = CameraPoints.Length;
        float time = 0f;

        yield return new WaitWhile(() =>
        {
            Camera.main.transform.position = Vector3.Lerp(CameraPoints[CameraPoints.Length - 1].position, CameraPoints[0].position, time / duration);
            time += Time.deltaTime;
            return time < duration;
        });

        IsMove = false;
    }

    /// <summary>
    /// 获取镜头停留点
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Vector3 GetCameraPoint(int index)
    {
        return CameraPoints[index].position;
    }

    //===========================
    // event
    //===========================
    private void OnSceneUnloaded(Scene current)
	{
		SceneManager.sceneUnloaded -= OnSceneUnloaded;
		// Resetting the static settings makes the next museum load start in Normal mode unless a
		// caller sets them again.
		m_StartType = EStartMode.Normal;
		NextLevelConfig = null;
		ShowAwardKey = string.Empty;
		ShowTouristConfig = null;
	}

	public static void SetMuseumAward(int? chapter,LevelConfig nextConfig,string showKey)
	{
		// Without a chapter the start mode is left as it was; the next level and award key are
		// always replaced.
		if(chapter.HasValue)
		{
			InterViewChapter = chapter.Value;
			m_StartType = EStartMode.Interview;
		}
		NextLevelConfig = nextConfig;
		ShowAwardKey = showKey;
	}
	public static void SetMuseumTourist(TouristConfig config, LevelConfig nextConfig)
	{
		ShowTouristConfig = config;
		m_StartType = EStartMode.Tourist;
		NextLevelConfig = nextConfig;
	}

	// 约束镜头移动范围
	public void ClampCameraPosition()
	{
		if (Camera.main.transform.position.x < CameraPoints[0].position.x)
		{
			// Only x is checked; when it passes either end the camera is put on that end point, y
			// and z included.
			Camera.main.transform.position = CameraPoints[0].position;
		}
		else if (Camera.main.transform.position.x > CameraPoints[CameraPoints.Length - 1].position.x)
		{
			Camera.main.transform.position = CameraPoints[CameraPoints.Length - 1].position;
		}
	}

	public void UnlockItemMove(int chapterIndex)
	{
		int index = Mathf.Clamp(chapterIndex / 2, 0, CameraPoints.Length - 1);
		// Stopping the previous move keeps two MoveTo coroutines from pulling the camera at once.
		if (Co_MoveTo != null)
		{
			StopCoroutine(Co_MoveTo);
		}

		Co_MoveTo = StartCoroutine(MoveTo(CameraPoints[index].position, 0f));
	}

	public IEnumerator MoveTo(Vector3 pos,float delay,float? moveSpeed = null, Action onMoveOver = null)
	{
		IsMove = true;
		if(delay>0f)
		{
			yield return new WaitForSeconds(delay);
		}

		if(moveSpeed == null)
		{
			moveSpeed = MoveSpeed;
		}
		yield return new WaitUntil(() =>
		{
			// Each frame moves a share of Time.deltaTime × speed of the remaining distance, about
			// a sixth at speed 10 and 60 fps, so the motion slows as it nears the target.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, pos, Time.deltaTime * moveSpeed.Value);
			// Only x and y are compared, so a z offset does not block arrival; the position is
			// then snapped exactly.
			return Vector2.Distance(Camera.main.transform.position, pos) < 0.1f;
		});
		Camera.main.transform.position = pos;
		IsMove = false;

		if (onMoveOver != null)
		{
			onMoveOver();
		}
	}

    private IEnumerator LerpSize(float size,float? delay = null)
	{
		if(delay != null)
		{
			yield return new WaitForSeconds(delay.Value);
		}
		float duration = 0f;
		float oldSize = Camera.main.orthographicSize;

		yield return new WaitUntil(() =>
		{
			// Linear from the size at start to the target over SizeDuration seconds, then set
			// exactly.
			Camera.main.orthographicSize = Mathf.Lerp(oldSize, size, duration / SizeDuration);
			duration += Time.deltaTime;
			return duration >= SizeDuration;
		});
		Camera.main.orthographicSize = size;
	}


    //===========================
    public void CameraQuitInterview(Action onOver)
    {
        Vector3 point = CameraPoints[InterViewChapter / 2].position;
        // Move and zoom run side by side; onOver follows the move, not the zoom.
        StartCoroutine(MoveTo(point, 0f,null, onOver));
        StartCoroutine(LerpSize(DEFAULT_CAMERA_SIZE));

        InterviewRoot.SetActive(false);
    }

    //===========================
    public void CemeraQuitTourist(Action onOver)
    {
        TouristShowRoot.SetActive(false);
        // Both the move to the first point and the zoom start after a two-second delay.
        StartCoroutine(MoveTo(GetCameraPoint(0), 2f,null, onOver));
        StartCoroutine(LerpSize(DEFAULT_CAMERA_SIZE, 2f));
    }

    //===========================
    [ContextMenu("Test Lerp Size")]
    void TestLerpSize()
    {
        StartCoroutine(LerpSize(DEFAULT_CAMERA_SIZE));
    }
}
