/*
 * Wraps a Google Analytics V4 component. Init clones the serialized prefab, takes its
 * GoogleAnalyticsV4 component and starts a session. Rel stops that session, and LogEvent forwards
 * events to it.
 */
using UnityEngine;

using MyData.Data;

public class GoogleAnalyticsManager : MonoBehaviour
{
    [SerializeField]
    private GameObject m_GoogleAnalytics;
    
    private GoogleAnalyticsV4 m_GA;

    public void Init()
    {
        if (m_GoogleAnalytics == null)
        {
            return;
        }

        GameObject refObj = Instantiate(m_GoogleAnalytics);
        if (refObj != null)
        {
            m_GA = refObj.GetComponent<GoogleAnalyticsV4>();
        }
        else
        {
            Debug.LogError("Don't Find Googgle Analytics GameObject!!");
        }
        // m_GA stays null if no prefab is set or the clone lacks the component, and then Rel and
        // LogEvent do nothing.
        if (m_GA != null)
        {
            m_GA.StartSession();
        }
        else
        {
            Debug.LogError("Don't Find Googgle Analytics V4!!");
        }
        Debug.Log("GA StartSession()");
    }

    public void Rel()
    {
        if (m_GA != null)
        {
            m_GA.StopSession();
        }
        Debug.Log("GA StopSession()");
    }

    public void LogEvent(string Category, string Action, string Label, float Value)
    {
        if (m_GA != null)
        {
            // The cast truncates toward zero, so a Value of 2.9 is sent as 2.
            m_GA.LogEvent(Category, Action, Label, (long)Value);
        }
    }
}
