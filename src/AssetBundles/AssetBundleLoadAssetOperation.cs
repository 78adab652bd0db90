using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// The finished load of one bundle asset (Revolt3.BundleMgr.LoadAssetAsync); the asset is null
	/// when the bundle or the asset is missing.
	/// </summary>
	public class AssetBundleLoadAssetOperation
	{
		AssetBundleRequest request_;

		public AssetBundleLoadAssetOperation(AssetBundleRequest _request)
		{
			request_ = _request;
		}

		public T GetAsset<T>() where T : Object
		{
			return request_ == null ? null : request_.asset as T;
		}
	}
}
