/*
 * Loads the car icon for a cargo car-info widget. It prefers a PNG saved under
 * persistentDataPath/GARAGE/<user UUID>/, and otherwise loads from Resources and then from an
 * asset bundle. finishLoad_ records whether the texture has been shown, so OnEnable starts loading
 * again when a widget is enabled before its texture arrived.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using Revolt3;
using AssetBundles;

namespace UISystem.Cargo
{
    public class uItemCarInfo_Cargo : uItemCarInfo_Mode
    {
        [SerializeField]
        private GameObject objCarTexLoading_;

        [SerializeField]
        private GameObject objCarInfo_;

        private bool finishLoad_;

        private void OnEnable()
        {
            if (carTable_ != null && !finishLoad_)
            {
                SetCarTexture();
            }
        }

        #region Car Texture
        protected override void SetCarTexture()
        {
            // The coroutine is started on GameManager rather than on this component, so disabling
            // this object does not stop the load.
            GameManager.Instance.StartCoroutine(CorReadCarTexture());
        }

        private IEnumerator CorReadCarTexture()
        {
            SetActiveCarTexture(false);
            // For example: persistentDataPath + "/GARAGE/" + UUID + "/" + icon name + ".png".
            string path = Values.MakeString(Application.persistentDataPath, "/GARAGE/", GameManager.Instance.UserData.UUID.ToString(), "/", carTable_.BodyTable.CarBodyIcon, ".png");

            if (File.Exists(path) == false)
            {
                string iconPath = Values.MakeString(Constants.PrefabPath.CarIcon, carTable_.BodyTable.CarBodyIcon);

                // 리소스에서 불러오기.
                carTex_.mainTexture = Resources.Load(iconPath) as Texture;

                yield return GameManager.Instance.StartCoroutine(BundleMgr.Ins.LoadAssetAsync(iconPath, delegate (AssetBundleLoadAssetOperation _request)
                {
                    carTex_.mainTexture = carTexGray_.mainTexture = _request.GetAsset<Texture>();
                    SetActiveCarTexture(true);

                    // Once the texture is taken, the icon's bundle is unloaded with false, which
                    // leaves the already loaded assets in use.
                    BundleMgr.UnloadAssetBundle(Values.MakeString(Constants.PrefabPath.CarIcon, carTable_.BodyTable.CarBodyIcon), false);
                }, typeof(Texture)));
            }
            else
            {
                WWW l_WWW = new WWW("file:///" + path);
                yield return l_WWW;

                Texture2D l_WWWTex = l_WWW.texture;
                l_WWWTex.name = "WWW";
                // The texture is taken before Dispose, and the same texture is given to both the
                // color and the gray widgets.
                l_WWW.Dispose();

                carTex_.mainTexture = carTexGray_.mainTexture = l_WWWTex;
                SetActiveCarTexture(true);
            }
        }

        private void SetActiveCarTexture(bool _active)
        {
            // finishLoad_ becomes true only when a texture has been shown, which is what OnEnable
            // checks.
            finishLoad_ = _active;

            if (objCarTexLoading_ != null)
            {
                objCarTexLoading_.SetActive(!_active);
            }

            // The gray texture object is shown only once loading is finished.
            carTexGray_.cachedGameObject.SetActive(_active);
        }
        #endregion Car Texture

        public void SetActiveCarInfo(bool _active)
        {
            objCarInfo_.SetActive(_active);
        }

        public override void Release()
        {
            base.Release();
            // Clears the loading object reference after the base release; SetActiveCarTexture
            // checks it for null.
            objCarTexLoading_ = null;
        }
    }
}
