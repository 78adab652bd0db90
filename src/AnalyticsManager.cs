using UnityEngine;

/// <summary>
/// Analytics front: game events go to Google Analytics once Init has started its session; campaign
/// entries (the PM_Entry_ placements) go to ValuePotion, which may show a campaign there.
/// </summary>
public class AnalyticsManager
{
    static AnalyticsManager instance_ = null;
    public static AnalyticsManager Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new AnalyticsManager();
            return instance_;
        }
    }

    private GoogleAnalyticsV4 ga_;

    /// <summary>
    /// Starts the analytics session once; events sent before this are dropped.
    /// </summary>
    public void Init()
    {
        if (ga_ != null)
            return;

        GameObject _obj = new GameObject("GAv4");
        Object.DontDestroyOnLoad(_obj);
        ga_ = _obj.AddComponent<GoogleAnalyticsV4>();
        ga_.StartSession();
    }

    public void SendEvent(string _category, string _action, string _label, long _value)
    {
        if (ga_ != null)
            ga_.LogEvent(_category, _action, _label, _value);
    }

    public void SendCampain(string _placement)
    {
        ValuePotionManager.OpenInterstitial(_placement);
    }
}
