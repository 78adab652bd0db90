/*
 * Applies a ripple image effect to this camera. Awake loads the shader by name if none is set, and
 * Start tints the camera background. Each rendered frame sends the center, radius and amplitude to
 * the material. A caller can animate the ring by calling InitShader once and then UpdateShader
 * each frame; m_LoopingTime and m_MaxRadius are used only there.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/UnderWaterWave")]
public class UnderWaterWave : ImageEffectBase
{
    [Range(0F, 1F), SerializeField]
    //中心点X座標
    private float m_CX = 0.5f;
    //中心点Y座標
    [Range(0F, 1F), SerializeField]
    private float m_CY = 0.5f;
    //波面の表示領域の幅＆高さ
    [SerializeField, Range(0F, 1F)]
    private float m_Radius = 0.2f;
    [Range(0F, 1F), SerializeField]
    private float m_Amplitude = 0.05f;
    //ループ時間
    [SerializeField, Range(0F, 5F)]
    private float m_LoopingTime = 1f;
    //最大半径
    [SerializeField, Range(0F, 2F)]
    private float m_MaxRadius = 0.8f;

    private void Awake()
    {
        if (shader == null)
        {
            shader = Shader.Find("Image Effects/UnderWaterWave");
        }
    }

    protected override void Start()
    {
        base.Start();
        //カメラの背景を水色にしている
        GetComponent<Camera>().backgroundColor = new Color(0, 0.4f, 0.7f, 1);
    }

    //画像処理の入り口の関数
    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (shader != null)
        {
            //処理結果をシェーダーに渡す
            material.SetTexture("_MainTex", src);
            material.SetFloat("_CenterX", m_CX);
            material.SetFloat("_CenterY", m_CY);
            material.SetFloat("_Radius", m_Radius);
            material.SetFloat("_Amplitude", m_Amplitude);
            // The source is null because the frame reaches the shader through _MainTex, set just
            // above.
            Graphics.Blit(null, dest, material);
        }
        else
        {
            // Without a shader the frame is copied through unchanged.
            Graphics.Blit(src, dest);
        }
    }

    public void InitShader()
    {
        m_Radius = 0f;
    }

    public void UpdateShader()
    {
        // Example: with max 0.8, loop 1 s and a delta of 0.02, the radius grows 0.016 per frame.
        // Repeat wraps it back to 0 at 0.8, so one cycle lasts m_LoopingTime seconds.
        m_Radius += Time.deltaTime * m_MaxRadius / m_LoopingTime;

        m_Radius = Mathf.Repeat(m_Radius, m_MaxRadius);
    }
}
