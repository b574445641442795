/*
 * Takes one JPEG snapshot of the main camera's view and passes the bytes to a callback. Create
 * adds the component to a new GameObject. Awake hides the selected-cell visualization, copies the
 * main camera and renders once into a 960×540 render texture. OnPostRender reads that texture into
 * JPEG bytes. The next Update that finds bytes destroys the texture and the object, shows the
 * selection again and calls the callback.
 */
using System;
using Warlord.Control;
using UnityEngine;

namespace Warlord.Services
{
    public class ScreenshotService : MonoBehaviour
    {
        private Action<byte[]> onFinish;
        private Camera cam;
        private byte[] bytes;
        private RenderTexture renderTexture;

        public ScreenshotService()
        {
        }

        public static void Create(Action<byte[]> onFinish)
        {
            GameObject screenshotServiceGameObject = new GameObject("ScreenshotService");
            var instance = screenshotServiceGameObject.AddComponent<ScreenshotService>();
            // Awake has already run inside AddComponent, but onFinish is only read in Update, so
            // setting it here is still in time.
            instance.onFinish = onFinish;
        }

        private void Awake()
        {
            InputManager.Instance.selectedCellVisualization.gameObject.GetComponent<MeshRenderer>().enabled = false;
            cam = gameObject.AddComponent<Camera>();
            cam.CopyFrom(Camera.main);

            renderTexture = new RenderTexture(960, 540, 24);
            cam.targetTexture = renderTexture;
            // An explicit render on this camera, whose GameObject holds this component, triggers
            // OnPostRender on it.
            cam.Render();
        }

        private void Update()
        {
            if (bytes != null)
            {
                cam.targetTexture = null;
                Destroy(renderTexture);
                Destroy(gameObject);
                InputManager.Instance.selectedCellVisualization.gameObject.GetComponent<MeshRenderer>().enabled = true;
                // Destroy is deferred to the end of the frame, so the callback still runs after
                // the cleanup calls above.
                onFinish(bytes);
            }
        }

        public void OnPostRender()
        {
            var previousActiveTexture = RenderTexture.active;
            RenderTexture.active = renderTexture;
            Texture2D screenshotTexture = new Texture2D(renderTexture.width, renderTexture.height);
            screenshotTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            // The previously active render texture is put back, so later reads and renders are not
            // redirected.
            RenderTexture.active = previousActiveTexture;
            // JPEG quality 60; the temporary Texture2D is destroyed right after encoding.
            bytes = screenshotTexture.EncodeToJPG(60);
            Destroy(screenshotTexture);
        }
    }
}
