// Stand-in for the engine's meshes, renderers, materials, lights, particles and animations (not the
// engine itself): only what the game's scripts call. Nothing is drawn.

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
			normals = new Vector3[0];
		}

		// Each vertex gets the normalised sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]];
				Vector3 n = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a);
				sums[triangles[i]] += n;
				sums[triangles[i + 1]] += n;
				sums[triangles[i + 2]] += n;
			}
			for (int i = 0; i < sums.Length; i++)
			{
				sums[i] = sums[i].normalized;
			}
			normals = sums;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;

		/// <summary>
		/// This stub hands back the shared mesh itself, so an edit through one filter shows in
		/// every filter sharing that mesh. Unity's MeshFilter.mesh getter instead gives the filter
		/// its own copy of the shared mesh on first access.
		/// </summary>
		public Mesh mesh
		{
			get => sharedMesh;
			set => sharedMesh = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material shared;

		public Material sharedMaterial
		{
			get => shared;
			set => shared = value;
		}

		// As in the engine, the first read gives this renderer its own copy of a shared material.
		public Material material
		{
			get
			{
				if (shared != null && shared.owner != this)
				{
					// The copy keeps the shared material's name. Unity appends " (Instance)" to
					// the name of the material instance it creates here.
					shared = new Material(shared) { owner = this };
				}
				return shared;
			}
			set => shared = value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// This stub always returns a new shader with the given name. Unity's Shader.Find returns
		/// null when no shader of that name exists.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public int renderQueue = -1;
		internal Renderer owner;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			renderQueue = source.renderQueue;
		}

		// Render state only matters to drawing, which the stand-in does not do.
		public void SetFloat(string name, float value)
		{
		}

		public void SetInt(string name, int value)
		{
		}

		public void EnableKeyword(string keyword)
		{
		}

		public void DisableKeyword(string keyword)
		{
		}
	}

	public enum LightType
	{
		Spot,
		Directional,
		Point
	}

	public enum LightShadows
	{
		None,
		Hard,
		Soft
	}

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public LightShadows shadows = LightShadows.None;
		public float range = 10f;
		public float intensity = 1f;
	}

	/// <summary>
	/// Play reports success although nothing plays. Unity's Animation.Play returns false when the
	/// animation has no clip of that name.
	/// </summary>
	public sealed class Animation : Behaviour
	{
		// There are no clips to play.
		public bool Play(string animation) => true;
	}

	public sealed class ParticleSystem : Component
	{
		// The modules write through to their particle system.
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) => this.system = system;

			public float startSizeMultiplier
			{
				get => system.startSizeMultiplier;
				set => system.startSizeMultiplier = value;
			}

			public float startSpeedMultiplier
			{
				get => system.startSpeedMultiplier;
				set => system.startSpeedMultiplier = value;
			}

			public float simulationSpeed
			{
				get => system.simulationSpeed;
				set => system.simulationSpeed = value;
			}
		}

		public struct ShapeModule
		{
			private readonly ParticleSystem system;

			internal ShapeModule(ParticleSystem system) => this.system = system;

			public float angle
			{
				get => system.shapeAngle;
				set => system.shapeAngle = value;
			}

			public float radius
			{
				get => system.shapeRadius;
				set => system.shapeRadius = value;
			}
		}

		private float startSizeMultiplier = 1f;
		private float startSpeedMultiplier = 1f;
		private float simulationSpeed = 1f;
		private float shapeAngle = 25f;
		private float shapeRadius = 1f;

		public bool isPlaying { get; private set; } = true;

		public MainModule main => new MainModule(this);

		public ShapeModule shape => new ShapeModule(this);

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		Zero = 0,
		One = 1,
		SrcAlpha = 5,
		OneMinusSrcAlpha = 10
	}
}
