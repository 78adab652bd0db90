using System.Text;
using UnityEngine;

/// <summary>
/// Shared values of the UI and scene code: colours, vector constants, the UI size and small helpers.
/// </summary>
public static class Values
{
    public static readonly Vector3 vector3Zero_ = Vector3.zero;
    public static readonly Vector3 vector3One_ = Vector3.one;
    public static readonly Quaternion rotateZero_ = Quaternion.identity;

    public static readonly Color white_ = Color.white;
    public static readonly Color black_ = Color.black;

    // Gradation of the card faces by card type.
    public static readonly Color normalCardColor_ = new Color(0.3f, 0.55f, 0.85f);
    public static readonly Color premiumCardColor_ = new Color(0.65f, 0.35f, 0.85f);
    public static readonly Color vipCardColor_ = new Color(0.95f, 0.75f, 0.25f);

    // Top menu tabs: their background and the widgets inside, on and off.
    public static readonly Color menuBgOnColor_ = new Color(1f, 0.75f, 0.1f);
    public static readonly Color menuBgOffColor_ = new Color(0.2f, 0.25f, 0.3f);
    public static readonly Color menuInOnColor_ = new Color(0.15f, 0.1f, 0f);
    public static readonly Color menuInOffColor_ = new Color(0.7f, 0.75f, 0.8f);

    // Amount labels by asset.
    public static readonly Color assetCoinColor_ = new Color(1f, 0.85f, 0.3f);
    public static readonly Color assetGemColor_ = new Color(0.4f, 0.85f, 1f);
    public static readonly Color assetBpColor_ = new Color(1f, 0.5f, 0.3f);

    // A compared stat above or below the current one.
    public static readonly Color statHighColor_ = new Color(0.4f, 1f, 0.4f);
    public static readonly Color statLowColor_ = new Color(1f, 0.35f, 0.35f);

    // Box behind a car by RV3_CarBodyTable.CarGrade 0..2.
    public static readonly Color[] CarGradeBgColor = new Color[]
    {
        new Color(0.55f, 0.55f, 0.55f),
        new Color(0.3f, 0.6f, 0.9f),
        new Color(0.7f, 0.4f, 0.9f),
    };

    // The UI root's fixed size.
    const int UIWidth = 1280;
    const int UIHeight = 720;

    public static int GetUIWidth()
    {
        return UIWidth;
    }

    public static int GetUIHeight()
    {
        return UIHeight;
    }

    public static Vector3 Vector3Set(float _x, float _y, float _z)
    {
        return new Vector3(_x, _y, _z);
    }

    public static string MakeString(params string[] _strs)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string str in _strs)
            sb.Append(str);
        return sb.ToString();
    }

    /// <summary>
    /// The RV3_CampaignModeTable id of a campaign stage: chapter 2 stage 5 is 2005.
    /// </summary>
    public static int MakeCampaignModeIndex(int _chapter, int _stage)
    {
        return _chapter * 1000 + _stage;
    }
}
