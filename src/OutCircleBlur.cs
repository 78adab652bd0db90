/*
 * Feeds a full-screen shader pass whose centre point, strength and ignore radius follow the local
 * player's car. UpdateShader reads the car's speed and screen position through a camera platform,
 * turns them into target values and eases the stored strength and radius toward them.
 * SetShaderInfo copies the results into the serialized fields, and OnRenderImage pushes those
 * fields into the material on each rendered frame. InitShader clears the eased state, so the next
 * UpdateShader ramps up from zero.
 */
#region Usings
using UnityEngine;
using Revolt3.Library;
using Revolt3;
using Revolt3.Car;
#endregion

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/OutCircleBlur")]
public class OutCircleBlur : ImageEffectBase
{
    /// <summary>
    /// Passed to the shader unchanged; UpdateShader never sets it.
    /// </summary>
    [SerializeField] private float m_Dist = 2.0f;
    [SerializeField, Range(0.0f, 10.0f)] private float m_Strength = 3.0f;
    [SerializeField, Range(0.0f, 1.0f)] private float m_OffsetX = 0.5f;
    [SerializeField, Range(0.0f, 1.0f)] private float m_OffsetY = 0.5f;
    [SerializeField, Range(0.0f, 10.0f)] private float m_IgnoreRadius = 0.75f;


    /// <summary>
    /// When false, SetShaderInfo discards UpdateShader's results and the inspector values are
    /// rendered as they stand.
    /// </summary>
    [SerializeField] private bool m_IsTestByTargetInfo = true;

    [SerializeField] private float m_MinSpeed = 100;
    [SerializeField] private float m_MaxSpeed = 150;
    [SerializeField, Range(0.0f, 10.0f)] private float m_MaxNormalStrength = 2.7f;
    [SerializeField, Range(0.0f, 10.0f)] private float m_IgnoreRadiusNormal = 0.9f;
    [SerializeField, Range(0.0f, 10.0f)] private float m_IgnoreRadiusNitro = 0.4f;
    /// <summary>
    /// Eased values carried between UpdateShader calls, so each call only moves part of the way
    /// toward its target.
    /// </summary>
    private float m_CurStrength = 0.0f;
    private float m_CurIgnoreRadius = 0.0f;

    #region Get
    public float GetMinSpeed { get { return m_MinSpeed; } }
    public float GetMaxSpeed { get { return m_MaxSpeed; } }
    public float GetMaxNormalStrength { get { return m_MaxNormalStrength; } }
    public float GetIgnoreRadiusNormal { get { return m_IgnoreRadiusNormal; } }
    public float GetIgnoreRadiusNitro { get { return m_IgnoreRadiusNitro; } }
    #endregion

    void Awake()
    {
        // The shader is looked up by name only when none was assigned in the inspector.
        if (shader == null)
        {
            shader = Shader.Find("Image Effects/OutCircleBlur");
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (shader != null)
        {
            // The frame reaches the shader through _MainTex, which is why the blit below passes
            // null as its source.
            material.SetTexture("_MainTex", source);
            material.SetFloat("_Dist", m_Dist);
            material.SetFloat("_Strength", m_Strength);
            material.SetFloat("_OffsetX", m_OffsetX);
            material.SetFloat("_OffsetY", m_OffsetY);
            material.SetFloat("_IgnoreRadius", m_IgnoreRadius);
            Graphics.Blit(null, destination, material);
        }
        else
        {
            // Without a shader the frame is copied through untouched, so the camera still shows an
            // image.
            Graphics.Blit(source, destination);
        }
    }

    public void InitShader()
    {
        m_CurStrength = 0;
        m_CurIgnoreRadius = 0;
    }

    public void UpdateShader(CameraPlatformBase cCPB)
    {
        if (cCPB == null)
        {
            return;
        }

        if (PlayerManager.Instance == null)
        {
            return;
        }

        Camera cCamera = cCPB.GetCamera();
        if (cCamera == null)
        {
            return;
        }

        CarController cLocalPlayer = PlayerManager.Instance.LocalPlayer;
        if (cLocalPlayer == null)
        {
            return;
        }

        // These defaults stand when the car is at or below minimum speed: centre of the screen,
        // target strength 0 and radius 0.
        float fOffsetX = 0.5f;
        float fOffsetY = 0.5f;

        float fStrength = 0f;
        float fTimeVolume = 0f;
        float fIgnoreRadius = 0f;

        // Lerp fraction per call; at 60 fps deltaTime is about 0.0167, so each call covers about
        // 5% of the remaining distance.
        float fGap = Time.deltaTime * 3f;
        float fSpeedGap = GetMaxSpeed - GetMinSpeed;

        if (cLocalPlayer.CurrentSpeed > GetMinSpeed && fSpeedGap > 0)
        {
            Vector3 v3ViewportPoint = cCamera.WorldToViewportPoint(cLocalPlayer.transform.position);
            // Clamping keeps the centre on screen; a car past the right edge gives x = 1.
            fOffsetX = Mathf.Clamp01(v3ViewportPoint.x);
            fOffsetY = Mathf.Clamp01(v3ViewportPoint.y);

            if (fSpeedGap > 0)
            {
                // Example with min 100, max 150 and max strength 2.7: at speed 125, fCurGap is 25,
                // fTimeVolume is 0.5 and the target strength is 1.35; speeds above 150 clamp to
                // the full 2.7.
                float fCurGap = Mathf.Clamp(cLocalPlayer.CurrentSpeed, GetMinSpeed, GetMaxSpeed) - GetMinSpeed;

                fTimeVolume = fCurGap / fSpeedGap;
                fStrength = fTimeVolume * GetMaxNormalStrength;

                fIgnoreRadius = cCPB.UseNitro ? GetIgnoreRadiusNitro : GetIgnoreRadiusNormal;

                // The lerp runs from the current value to the target, so it eases both ways.
                fIgnoreRadius = m_CurIgnoreRadius = Mathf.Lerp(m_CurIgnoreRadius, fIgnoreRadius, fGap);
            }
        }

        // Strength is eased on every call, including below minimum speed, so it fades out toward 0
        // instead of dropping at once.
        fStrength = m_CurStrength = Mathf.Lerp(m_CurStrength, fStrength, fGap);

        SetShaderInfo(fOffsetX, fOffsetY, fStrength, fIgnoreRadius);
    }

    private void SetShaderInfo(float fOffsetX, float fOffsetY, float fStrength, float fIgnoreRadius)
    {
        if (false == m_IsTestByTargetInfo)
        {
            return;
        }

        m_OffsetX = fOffsetX;
        m_OffsetY = fOffsetY;
        m_Strength = fStrength;
        m_IgnoreRadius = fIgnoreRadius;
    }
}
