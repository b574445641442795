/*
 * Moves this object, a 3D cursor, to the scene point under the mouse and drives the main camera.
 * The scroll wheel zooms toward the cursor, holding the right button pans along the ground, and
 * holding the middle button orbits around the cursor and raises or lowers the camera. Each of
 * these reports its action to the tutorial. The cursor is moved only when none of these inputs is
 * active, so it stays put while the camera moves. Nothing runs while the pointer is over UI.
 */
using Assets.Scripts.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Warlord.Utils
{
    public class Cursor3D : MonoBehaviour
    {
        /// <summary>
        /// This keeps the last hit between frames. On a miss it is overwritten with a point far
        /// along the mouse ray.
        /// </summary>
        RaycastHit raycastHit = new RaycastHit();
        /// <summary>
        /// A normalized screen position kept in 0..1, starting at the screen centre.
        /// </summary>
        Vector2 virtualMouseScreenPos2D = new Vector2(0.5f, 0.5f);

        void Start()
        {

        }

        void Update()
        {
            // Skipping input over UI stops clicks on panels from moving the camera or the cursor.
            if (!EventSystem.current.IsPointerOverGameObject())
                HandleInput();
        }

        public void HandleInput()
        {
            Vector2 nextMousePos = this.virtualMouseScreenPos2D;
            nextMousePos.x *= Screen.width;
            nextMousePos.y *= Screen.height;

            nextMousePos.x = Input.mousePosition.x;
            nextMousePos.y = Input.mousePosition.y;

            // The ray comes from the real mouse position, and its hit becomes the cursor target in
            // the final branch.
            Ray nextRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            bool hit = Physics.Raycast(nextRay, out this.raycastHit);
            if (!hit)
            {
                // On a miss, the point 250 units along the ray is used, so the cursor still gets a
                // position over empty space.
                this.raycastHit.point = Camera.main.ScreenPointToRay(nextMousePos).GetPoint(250);
            }

            if (Input.GetAxis("Mouse ScrollWheel") != 0.0f)
            {
                // Tutorial
                CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.MouseWheelZoom);

                // Make sure camera looks at the actual point below the mouse
                Vector3 forwardProjection = (this.gameObject.transform.position - Camera.main.transform.position).normalized;
                // A Lerp factor of 0.1 turns the camera a tenth of the way toward the cursor on
                // each scrolling frame.
                Camera.main.transform.rotation = Quaternion.Lerp(Quaternion.LookRotation(Camera.main.transform.forward), Quaternion.LookRotation(forwardProjection), 0.1f);

                // When scrolling up cam must move towards cursor, otherwise the opposite way.
                Vector3 nextPosition = Camera.main.transform.position;
                // The camera moves 150 times the axis value along the line to the cursor. For
                // example, a value of 0.1 moves it 15 units closer, and a negative value moves it
                // away.
                nextPosition += forwardProjection * Input.GetAxis("Mouse ScrollWheel") * 150;
                // Each mouse wheel step moves the camera 15 units up/down
                nextPosition.y += Input.GetAxis("Mouse ScrollWheel") * -15;
                Camera.main.transform.position = nextPosition;

                // After all camera changes the new virtual mouse screen pos must be determined again.
                Vector2 virtualMousePosInScreenSpace = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
                this.virtualMouseScreenPos2D.x = virtualMousePosInScreenSpace.x / Screen.width;
                this.virtualMouseScreenPos2D.y = virtualMousePosInScreenSpace.y / Screen.height;
            }
            else if (Input.GetMouseButton((int)MouseButton.RightMouse))
            {
                // Tutorial
                CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.RightMouseButton);

                Vector3 nextPosition = Camera.main.transform.position;
                // The -25 factors make the drag move the camera against the mouse. Zeroing y on
                // both vectors keeps the camera's height fixed while panning.
                Vector3 forward = Camera.main.transform.forward * Input.GetAxis("Mouse Y") * -25;
                forward.y = 0;
                Vector3 right = Camera.main.transform.right * Input.GetAxis("Mouse X") * -25;
                right.y = 0;
                nextPosition += forward;
                nextPosition += right;

                Camera.main.transform.position = nextPosition;

                Vector2 virtualMousePosInScreenSpace = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
                this.virtualMouseScreenPos2D.x = virtualMousePosInScreenSpace.x / Screen.width;
                this.virtualMouseScreenPos2D.y = virtualMousePosInScreenSpace.y / Screen.height;
            }
            else if (Input.GetMouseButton((int)MouseButton.MiddleMouse))
            {
                // Tutorial
                CallbackManager.Instance.UpdateTutorial(TutorialManager.TutorialUserAction.MouseWheelClick);

                // Update Camera-Orbiting.
                if (Input.GetAxis("Mouse X") != 0.0f)
                {
                    // The camera orbits about the cursor on the world up axis, at 5 degrees per
                    // unit of Mouse X.
                    Camera.main.transform.RotateAround(this.gameObject.transform.position, Vector3.up, Input.GetAxis("Mouse X") * 5);

                    // After all camera changes the new virtual mouse screen pos must be determined again.
                    Vector2 virtualMousePosInScreenSpace = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
                    this.virtualMouseScreenPos2D.x = virtualMousePosInScreenSpace.x / Screen.width;
                    this.virtualMouseScreenPos2D.y = virtualMousePosInScreenSpace.y / Screen.height;
                }

                if (Input.GetAxis("Mouse Y") != 0.0f)
                {
                    // Update raycast; on a miss the cursor point found above is kept.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2)), out RaycastHit centreHit, Mathf.Infinity))
                    {
                        this.raycastHit = centreHit;
                    }

                    Vector3 nextCameraPos = Camera.main.transform.position;
                    // A positive Mouse Y lowers the camera. LookAt then aims it at the last hit
                    // point so the view stays fixed on the target.
                    nextCameraPos.y += Input.GetAxis("Mouse Y") * -5.1f;
                    Camera.main.transform.position = nextCameraPos;
                    Camera.main.transform.LookAt(raycastHit.point);
                    // After all camera changes the new virtual mouse screen pos must be determined again.
                    Vector2 virtualMousePosInScreenSpace = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
                    this.virtualMouseScreenPos2D.x = virtualMousePosInScreenSpace.x / Screen.width;
                    this.virtualMouseScreenPos2D.y = virtualMousePosInScreenSpace.y / Screen.height;
                }
            }
            else
            {
                // The virtual position moves by a tenth of the mouse axis and is clamped to 0..1.
                // For example, 0.95 plus 0.1 becomes 1.0.
                this.virtualMouseScreenPos2D.x += Input.GetAxis("Mouse X") * 0.1f;
                this.virtualMouseScreenPos2D.y += Input.GetAxis("Mouse Y") * 0.1f;
                this.virtualMouseScreenPos2D.x = Mathf.Min(Mathf.Max(this.virtualMouseScreenPos2D.x, 0f), 1f);
                this.virtualMouseScreenPos2D.y = Mathf.Min(Mathf.Max(this.virtualMouseScreenPos2D.y, 0f), 1f);

                Vector3 nextCursorPosition = this.raycastHit.point;
                // This is the only place the cursor moves, always to the hit or fallback point
                // found above.
                this.gameObject.transform.position = nextCursorPosition;
            }
        }
    }
}
