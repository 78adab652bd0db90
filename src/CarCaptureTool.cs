/*
 * Editor helpers that act on the running game. They can load every car body, step the main car
 * view through each car in the table, swap one label font for another, and log where sprites,
 * atlases or string table IDs are used in the loaded hierarchy. The car methods return early
 * outside play mode or when the main car UI instance is absent. The three searches read the shared
 * search field and log each match with a path built from the object upward to the scene root.
 */
using UnityEngine;
using System.Collections;

using Revolt3;

public class CarCaptureTool : MonoBehaviour
{
    public Font defaultFont_;
    public Font changeFont_;
	/// <summary>
	/// Text matched by SearchSprite, SearchAtlas and SearchLabel. Null or empty makes each of them
	/// log a message and return without scanning.
	/// </summary>
	public string search;

    #region Unity Methods

    public void SetAllCar()
    {
        if (Application.isPlaying == false)
        {
            Debug.Log("Not in play");
            return;
        }

		GameManager.Instance.UserData.SetAllCar();
        Debug.Log("All Body Load Complete");
    }

    public void CaptureAll()
    {
        if (Application.isPlaying == false)
        {
            Debug.Log("Not in play");
            return;
        }

		if (Revolt3.UI.UIMainCar.Ins == null)
		{
            Debug.Log("MainCar is null");
			return;
		}

		// A coroutine started on this component stops if its GameObject is deactivated or
		// destroyed, so the tool object must stay active until the walk through the car table
		// finishes.
		StartCoroutine(CorCaptureAllCar());                
    }

	public void Capture()
	{
		if (Application.isPlaying == false)
		{
			Debug.Log("Not in play");
			return;
		}

		if (Revolt3.UI.UIMainCar.Ins == null)
		{
			Debug.Log("MainCar is null");
			return;
		}
	}

	IEnumerator CorCaptureAllCar()
	{
		// Each table entry is selected in turn by writing its joint ID to SelectedMyCarJoint. The
		// main car is then reloaded from that selection, and the loop waits 0.7 s in total before
		// the next entry, so ten cars take about 7 s. Afterwards the first entry is selected and
		// loaded again.
		int l_totalCount = GameManager.Instance.UserData.CarTableDataList.Count;
		for (int l_carDataIndex = 0; l_carDataIndex < l_totalCount; l_carDataIndex++)
		{
            GameManager.Instance.UserData.SelectedMyCarJoint = GameManager.Instance.UserData.CarTableDataList[l_carDataIndex].CarJointID;

            Revolt3.UI.UIMainCar.Ins.LoadCarResource();
            yield return new WaitForSeconds(0.5f);

            yield return new WaitForSeconds(0.2f);
		}

        GameManager.Instance.UserData.SelectedMyCarJoint = GameManager.Instance.UserData.CarTableDataList[0].CarJointID;
        Revolt3.UI.UIMainCar.Ins.LoadCarResource();

		Debug.Log("Capture Complete");
	}

    public void ChangeFont()
    {
        // FindObjectsOfTypeAll also returns inactive labels and loaded prefab assets, so the swap
        // reaches labels outside the active scene objects. With defaultFont_ unset nothing matches
        // and the logged count is 0.
        UILabel[] labels = Resources.FindObjectsOfTypeAll<UILabel>();
        int count = 0;

        for (int i = 0; i < labels.Length; i++)
        {
            if (defaultFont_ != null && labels[i].trueTypeFont == defaultFont_)
            {
                labels[i].trueTypeFont = changeFont_;
                count++;
                Debug.Log(count + " Label : " + labels[i].name + " [" + (labels[i].cachedTransform.parent != null ? labels[i].cachedTransform.parent.name : "") + "], Complete : " + labels[i].trueTypeFont.name);
            }
        }
        Debug.Log("Change Font : " + count);
    }   
	
	public void SearchSprite()
    {
		if (search == string.Empty || search == null)
        {
            Debug.Log("SearchName_ is null");
            return;
        }
		
		UISprite[] sprites = Resources.FindObjectsOfTypeAll<UISprite>();
		Debug.Log ("Count : " + sprites.Length + ", SpriteName : " + search );
        for (int i = 0; i < sprites.Length; i++)
        {
			if (sprites [i].spriteName == search)
			{
				// The path runs from the sprite up to the root. A sprite "Icon" under "Slot" under
				// "Panel" logs "Icon/Slot/Panel/".
				string path = sprites[i].cachedTransform.name + "/";

				Transform ancestor = sprites[i].cachedTransform.parent;
				while (ancestor != null)
				{
					path += ancestor.name + "/";
					ancestor = ancestor.parent;
				}
				
				Debug.Log("SearchSprite : " + (sprites[i].atlas != null ? sprites[i].atlas.name : "") + "/" + sprites[i].spriteName + " -> " + path);
			}
		}
    }

	public void SearchAtlas()
	{
		if (search == string.Empty || search == null)
		{
			Debug.Log("SearchName_ is null");
			return;
		}
		
		UISprite[] sprites = Resources.FindObjectsOfTypeAll<UISprite>();
		Debug.Log ("Count : " + sprites.Length + ", AtlasName : " + search );
		for (int i = 0; i < sprites.Length; i++)
		{
			// Sprites without an atlas are skipped before the name comparison dereferences it.
			if (sprites[i].atlas == null)
				continue;

			if (sprites [i].atlas.name == search)
			{
				string path = sprites[i].cachedTransform.name + "/";
				
				Transform ancestor = sprites[i].cachedTransform.parent;
				while (ancestor != null)
				{
					path += ancestor.name + "/";
					ancestor = ancestor.parent;
				}
				
				Debug.Log("SearchAtlas : " + sprites[i].atlas.name + "/" + sprites[i].spriteName + " -> " + path);
			}
		}
	}

	public void SearchLabel()
	{
		if (search == string.Empty || search == null)
		{
			Debug.Log("SearchName_ is null");
			return;
		}

        UILabel[] labels = Resources.FindObjectsOfTypeAll<UILabel>();
		Debug.Log ("Count : " + labels.Length + " StringTableID " + search);
		for (int i = 0; i < labels.Length; i++)
		{
			if (labels [i].StringTableID == search)
			{
				string path = labels[i].cachedTransform.name + "/";
				
				Transform ancestor = labels[i].cachedTransform.parent;
				while (ancestor != null)
				{
					path += ancestor.name + "/";
					ancestor = ancestor.parent;
				}
				
				Debug.Log("SearchSprite : " + labels[i].StringTableID + " -> " + path);
			}
		}
	}
    #endregion
}
