/*
 * On start, gives every material on this object's renderer the configured render queue.
 */
using UnityEngine;

public class MeterialRenderQueue : MonoBehaviour
{
	public int renderQueue;
	public Material[] materials;

	void Start()
	{
		materials = GetComponent<Renderer>().materials;
		for (int i = 0; i < materials.Length; i++)
			materials[i].renderQueue = renderQueue;
	}
}
