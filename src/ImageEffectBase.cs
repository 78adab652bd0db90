using UnityEngine;

/// <summary>
/// Base of the camera's full-screen effects: the shader the effect draws with and the material made
/// from it on first use. An effect without a shader turns itself off.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material material_;

    protected Material material
    {
        get
        {
            if (material_ == null)
            {
                material_ = new Material(shader);
            }
            return material_;
        }
    }

    protected virtual void Start()
    {
        if (shader == null)
        {
            enabled = false;
        }
    }

    protected virtual void OnDisable()
    {
        if (material_ != null)
        {
            DestroyImmediate(material_);
            material_ = null;
        }
    }
}
