// Stand-ins for the engine's rendering components (renderers, camera, light, projector) and the
// Graphics blit call. Nothing is drawn: they hold the values the game sets, and the camera does
// the engine's projection math between world, viewport and screen space.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared_;
		bool instanced_;

		// A renderer starts with one default material, so reading its material never gives null.
		Material[] Shared
		{
			get
			{
				if (shared_ == null) shared_ = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
				return shared_;
			}
		}

		/// <summary>The first material; the first read gives this renderer its own copies.</summary>
		public Material material
		{
			get { Instance(); return Shared.Length > 0 ? Shared[0] : null; }
			set { shared_ = new[] { value }; instanced_ = true; }
		}

		/// <summary>All materials; the first read gives this renderer its own copies.</summary>
		public Material[] materials
		{
			get { Instance(); return (Material[])Shared.Clone(); }
			set { shared_ = value == null ? new Material[0] : (Material[])value.Clone(); instanced_ = true; }
		}

		void Instance()
		{
			if (instanced_) return;
			var mats = (Material[])Shared.Clone();
			for (int i = 0; i < mats.Length; i++)
			{
				if (mats[i] != null)
					mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
			}
			shared_ = mats;
			instanced_ = true;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions_ = new Vector3[0];

		public float startWidth { get; private set; }
		public float endWidth { get; private set; }
		public int vertexCount { get { return positions_.Length; } }

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions_, Math.Max(0, count));
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions_[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions_[index];
		}
	}

	public class Camera : Behaviour
	{
		float? aspect_;

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Width over height; the screen's unless set.</summary>
		public float aspect
		{
			get { return aspect_ ?? (pixelHeight > 0 ? pixelWidth / (float)pixelHeight : 1f); }
			set { aspect_ = value; }
		}

		/// <summary>The enabled camera on the object tagged MainCamera, or null.</summary>
		public static Camera main
		{
			get
			{
				var go = GameObject.FindGameObjectWithTag("MainCamera");
				if (go == null) return null;
				var cam = go.GetComponent<Camera>();
				return cam != null && cam.enabled ? cam : null;
			}
		}

		// Half extents of the view at distance 1 (perspective) or in world units (orthographic).
		void HalfExtents(out float hx, out float hy)
		{
			hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
			hx = hy * aspect;
		}

		/// <summary>Viewport x, y in 0..1 across the view; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			HalfExtents(out float hx, out float hy);
			float div = orthographic ? 1f : p.z;
			if (div == 0f) div = float.Epsilon;
			return new Vector3(p.x / (div * hx) * 0.5f + 0.5f, p.y / (div * hy) * 0.5f + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			HalfExtents(out float hx, out float hy);
			float d = orthographic ? 1f : position.z;
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * hx * d, (position.y - 0.5f) * 2f * hy * d, position.z);
			return transform.position + transform.rotation * p;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float w = pixelWidth, h = pixelHeight;
			return ViewportToWorldPoint(new Vector3(w > 0 ? position.x / w : 0f, h > 0 ? position.y / h : 0f, position.z));
		}
	}

	public class Light : Behaviour
	{
	}

	public class Projector : Behaviour
	{
		public Material material { get; set; }
	}

	public static class Graphics
	{
		/// <summary>Nothing is drawn.</summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
		}

		/// <summary>Nothing is drawn.</summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}
	}
}
