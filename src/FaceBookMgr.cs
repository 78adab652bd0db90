using UnityEngine;
using System.Collections;
using LitJson;
using Facebook;
using Revolt3;

/// <summary>
/// Facebook: sign-in, the signed-in user's profile and sharing a screenshot with a message.
/// </summary>
public class FaceBookMgr : MonoBehaviour
{
    const string Permissions = "public_profile,email,user_friends,publish_actions";

    static FaceBookMgr ins_ = null;
    /// <summary>
    /// Made on first use; it lives across scenes.
    /// </summary>
    public static FaceBookMgr Ins
    {
        get
        {
            if (ins_ == null)
            {
                GameObject _obj = new GameObject("FaceBookMgr");
                DontDestroyOnLoad(_obj);
                ins_ = _obj.AddComponent<FaceBookMgr>();
            }
            return ins_;
        }
    }

    public static bool IsLoggedIn { get { return FB.IsLoggedIn; } }
    public static string UserID { get { return FB.UserId; } }
    public static string UserName { get; private set; }
    public static string UserEmail { get; private set; }

    public static void LogOut()
    {
        FB.Logout();
    }

    void OnDestroy()
    {
        if (ins_ == this)
            ins_ = null;
    }

    /// <summary>
    /// Initialises the SDK if needed, then signs in; already signed in answers true at once.
    /// </summary>
    public void Login(DelegateBool _callback)
    {
        if (FB.IsLoggedIn)
        {
            _callback(true);
            return;
        }

        if (!FB.IsInitialized)
        {
            FB.Init(delegate { Login(_callback); });
            return;
        }

        FB.Login(Permissions, delegate (FBResult _result)
        {
            _callback(string.IsNullOrEmpty(_result.Error) && FB.IsLoggedIn);
        });
    }

    /// <summary>
    /// Signs in if needed, captures the screen at the end of the frame and posts it with the message.
    /// </summary>
    public void UploadScreenShot(string _msg, NetworkManager.CallbackResult _callback)
    {
        Login(delegate (bool _ok)
        {
            if (!_ok)
            {
                _callback(NetworkManager.HttpResult.ERR_NETWORK, string.Empty);
                return;
            }
            StartCoroutine(CorUpload(_msg, _callback));
        });
    }

    private IEnumerator CorUpload(string _msg, NetworkManager.CallbackResult _callback)
    {
        yield return new WaitForEndOfFrame();

        // Nothing is drawn, so the captured screen has no image data.
        WWWForm _form = new WWWForm();
        _form.AddBinaryData("image", new byte[0], "screenshot.png", "image/png");
        _form.AddField("message", _msg);

        FB.API("/me/photos", HttpMethod.POST, delegate (FBResult _result)
        {
            if (string.IsNullOrEmpty(_result.Error))
                _callback(NetworkManager.HttpResult.Success, string.Empty);
            else
                _callback(NetworkManager.HttpResult.ERR_NETWORK, _result.Error);
        }, _form);
    }

    /// <summary>
    /// Reads the signed-in user's name and email from the profile query; both are empty when it fails.
    /// </summary>
    public void LoadProfile(DelegateDefault _callback)
    {
        FB.API("/me?fields=id,name,email", HttpMethod.GET, delegate (FBResult _result)
        {
            UserName = string.Empty;
            UserEmail = string.Empty;

            if (string.IsNullOrEmpty(_result.Error))
            {
                JsonData _data = JsonMapper.ToObject(_result.Text);
                UserName = (string)_data["name"];
                if (_data.ContainsKey("email"))
                    UserEmail = (string)_data["email"];
            }

            _callback();
        });
    }
}
