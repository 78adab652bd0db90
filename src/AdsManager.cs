using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video through the ads service. Show answers the callback that matches the result
/// (finished, skipped or failed); callbacks left null are not called, and none grants anything by
/// itself.
/// </summary>
public class AdsManager
{
    static AdsManager instance_ = null;
    public static AdsManager Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new AdsManager();
            return instance_;
        }
    }

    private ShowOptions options_;
    private DelegateDefault finish_;
    private DelegateDefault skip_;
    private DelegateDefault fail_;

    private AdsManager()
    {
        options_ = new ShowOptions();
        options_.resultCallback = OnResult;
    }

    /// <summary>
    /// Only the last Show's callbacks are kept. With no ad ready, fail is answered at once.
    /// </summary>
    public void Show(DelegateDefault finish = null, DelegateDefault skip = null, DelegateDefault fail = null)
    {
        finish_ = finish;
        skip_ = skip;
        fail_ = fail;

        if (Advertisement.isInitialized && Advertisement.IsReady())
            Advertisement.Show(Revolt3.Constants.AdsString.UnityAds_RewardVideoZone, options_);
        else
            OnResult(ShowResult.Failed);
    }

    private void OnResult(ShowResult _result)
    {
        DelegateDefault _callback = null;
        switch (_result)
        {
            case ShowResult.Finished: _callback = finish_; break;
            case ShowResult.Skipped: _callback = skip_; break;
            case ShowResult.Failed: _callback = fail_; break;
        }

        finish_ = skip_ = fail_ = null;
        if (_callback != null)
            _callback();
    }
}
