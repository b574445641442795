// Stand-in for the engine's Camera (not the engine itself): only what the game's scripts call.
// Nothing is drawn; the perspective math follows the engine (the camera looks along its +z).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;
		public RenderTexture targetTexture { get; set; }

		int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.Objects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		// Takes the other camera's settings and its place.
		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			targetTexture = other.targetTexture;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		// Calls OnPostRender on the camera object's behaviours with the target texture active.
		public void Render()
		{
			RenderTexture old = RenderTexture.active;
			if (targetTexture != null)
				RenderTexture.active = targetTexture;
			Runtime.OnPostRender(gameObject);
			RenderTexture.active = old;
		}

		// Half width and height of the view at distance 1.
		Vector2 HalfView()
		{
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(h * pixelWidth / pixelHeight, h);
		}

		// Pixels from the bottom left; z is the depth along the view direction.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float nx = v.x / (v.z * half.x), ny = v.y / (v.z * half.y);
			return new Vector3((nx + 1) / 2 * pixelWidth, (ny + 1) / 2 * pixelHeight, v.z);
		}

		// From the near plane through the pixel.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 half = HalfView();
			float nx = position.x / pixelWidth * 2 - 1, ny = position.y / pixelHeight * 2 - 1;
			Vector3 dir = transform.rotation * new Vector3(nx * half.x, ny * half.y, 1);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}
}
