using UnityEngine;

using UnityEngine.Advertisements;

#if LIVE
public class AdsUnity: AdsBase
{
    UnityEngine.Advertisements.ShowOptions m_Opt;

    public AdsUnity()
    {
    }

    public override void Init()
    {
        base.Init();

		if (m_Opt == null)
		{
	        m_Opt = new UnityEngine.Advertisements.ShowOptions();
	        m_Opt.resultCallback = OnCallBackResult;
		}
    }

    public override void Show(DelegateDefault finish = null, DelegateDefault skip = null, DelegateDefault fail = null)
    {
        base.Show(finish, skip, fail);

        if (Advertisement.isInitialized)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show(Revolt3.Constants.AdsString.UnityAds_RewardVideoZone, m_Opt);
                return;
            }
        }
        OnCallBackResult(ShowResult.Failed);
    }

    void OnCallBackResult(ShowResult result)
    {
        switch (result)
        {
        case ShowResult.Finished:     
            if (DelegateViewFinish != null)
                DelegateViewFinish();
            Debug.Log("UnityAds View Finished : Reward Call");
            break;

        case ShowResult.Skipped: 
            if (DelegateViewSkip != null)
                DelegateViewSkip();
            Debug.Log("UnityAds View Skip");
            break;

        case ShowResult.Failed :
            if (DelegateViewFail != null)
                DelegateViewFail();
            Debug.Log("UnityAds View Failed");
            break;
        }
    }
}
#endif
