/*
 * Renders a 128 by 128 picture of every unit type for the buy-unit panel. RenderSprites builds a
 * temporary GameObject holding this component, and Render adds a camera to it, then for each type
 * builds and colors the model, lifts it to height 500 below the fixed camera and renders. Unity
 * then calls OnPostRender, which copies the pixels into a sprite keyed by currentUnitType, so that
 * field must be set before each cam.Render call.
 */
using System.Collections.Generic;
using Warlord.Units;
using UnityEngine;
using System.Linq;

namespace Warlord.UserInterface
{
	public class BuyUnitPanelSpriteRenderer : MonoBehaviour
	{
		/// <summary>
		/// Always false here, so every unit type is rendered and all models and the holder object
		/// are destroyed.
		/// </summary>
		private bool testing = false;
		private Dictionary<IUnitType, Sprite> spriteByUnitType;
		private Camera cam;
		private IUnitType currentUnitType;

		public static Dictionary<IUnitType, Sprite> RenderSprites()
		{
			var go = new GameObject("SpriteRenderer");
			var spriteRenderer = go.AddComponent<BuyUnitPanelSpriteRenderer>();

			var result = spriteRenderer.Render();

			if (!spriteRenderer.testing)
			{
				Destroy(go);
			}

			return result;
		}

		private Dictionary<IUnitType, Sprite> Render()
		{
			var rt = new RenderTexture(128, 128, 24);

			cam = gameObject.AddComponent<Camera>();
			cam.transform.localPosition = new Vector3(5.7f, 510.7f, 10.7f);
			cam.transform.localEulerAngles = new Vector3(25.4f, -150, 0f);
			cam.targetTexture = rt;

			spriteByUnitType = new Dictionary<IUnitType, Sprite>();
			var unitTypes = UnitTypeFactory.GetAllUnitTypesByName()
				.Where(d => !testing || (testing && (d.Key == nameof(TransportHelicopter) || d.Key==nameof(Tank))))
				.Select(d => d.Value).ToList();

			foreach (var unitType in unitTypes)
			{
				currentUnitType = unitType;
				var go = unitType.ConstructModel();
				go.SetActive(true);
				var colorizationService = new UnitsColorizationService();
				colorizationService.Colorize(go);
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, 500, go.transform.localPosition.z);

				cam.Render();

				if (!testing)
				{
					DestroyImmediate(go);
				}
			}

			// The sprites hold their own copies, so the render texture is no longer needed.
			cam.targetTexture = null;
			Destroy(rt);
			return spriteByUnitType;
		}

		private void OnPostRender()
		{
			// Guards against adding a second sprite if the camera renders again for the same type.
			if (!spriteByUnitType.ContainsKey(currentUnitType))
			{
				var image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
				image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
				image.Apply(false);
				var rect = new Rect(0, 0, image.width, image.height);
				var sprite = Sprite.Create(image, rect, new Vector2(0.5f,0.5f));
				spriteByUnitType.Add(currentUnitType, sprite);
			}
		}
	}
}
