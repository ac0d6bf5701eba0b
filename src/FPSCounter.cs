/*
 * Counts frames over half-second windows and writes the rate to a Text. Counting pauses while the
 * application is unfocused, and the last counter created is exposed statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSData
{
    public int FPS;
    public float BallSize;
}

public class FPSCounter : MonoBehaviour 
{
    [SerializeField]
    private Text m_Text;

    /// <summary>
    /// Set in Awake, so with several counters the last one to wake is kept.
    /// </summary>
    public static FPSCounter Instance{ get; private set; }

    const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;
    const string display = "{0} FPS";
    private bool b_IsFocus = true;

    // Use this for initialization
    void Awake ()
    {
        Instance = this;
        m_FpsAccumulator = 0;
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }
	
	// Update is called once per frame
	void Update () 
	{
        if(!b_IsFocus)
        {
            return;
        }
        
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // Frames in one window divided by its length: 30 frames in 0.5 seconds gives 60.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // Steps by a fixed period instead of from the current time, so windows stay evenly
            // spaced.
            m_FpsNextPeriod += fpsMeasurePeriod;
            m_Text.text = string.Format(display, m_CurrentFps);
        }
	}

    void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            // Restarting the window on regaining focus stops the old deadline from producing a
            // reading of almost no frames.
            m_FpsAccumulator = 0;
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        }

        b_IsFocus = focus;
    }
}
