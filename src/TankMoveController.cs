/*
 * Turns the left virtual joystick into movement and facing directions for the motor, relative to
 * the camera's yaw. It keeps the character at a fixed height and makes the camera follow it. Awake
 * creates the joystick objects, registers them with UIManager and records the camera's starting
 * offset from the character. Start sizes the joystick textures to the screen and caches the
 * camera-relative axes. Each FixedUpdate then feeds the motor, moves the camera toward a clamped,
 * previewed target and orients and scales the cursor object.
 */
using UnityEngine;

public class TankMoveController : MonoBehaviour
{
    public MovementMotor motor;
    public Transform character;

    public GameObject cursorPrefab;
    public GameObject joystickPrefabl;
    public GameObject joystickbgPrefabl;

    public float cursorPlaneHeight;

    public float cursorFacingCamera;

    public float cursorSmallerWithDistance;

    /// <summary>
    /// SmoothDamp time for the camera; cameraPreview sets how far the camera leads in the stick
    /// direction.
    /// </summary>
    public float cameraSmoothing = 0.01f;
    public float cameraPreview = 2f;

    public float cursorSmallerWhenClose = 1f;
    private Vector3 cameraVelocity = Vector3.zero;
    private Camera mainCamera;

    public Transform cursorObject;
    private Joystick joystickLeft;
    private Transform mainCameraTransform;
    private Vector3 initOffsetToPlayer;

    private GameObject joystickLeftGO;
    private GameObject joystickLeftBG;

    private Quaternion screenMovementSpace;
    private Vector3 screenMovementForward;
    private Vector3 screenMovementRight;

    private void Awake()
    {
        motor.movementDirection = Vector2.zero;
        motor.facingDirection = Vector2.zero;

        mainCamera = Camera.main;
        mainCameraTransform = mainCamera.transform;

        if (!character)
        {
            character = transform;
        }

        // Captured once, so the camera keeps this offset from the clamped character position for
        // the rest of play.
        initOffsetToPlayer = mainCameraTransform.position - character.position;

        if (joystickPrefabl)
        {
            joystickLeftGO = Instantiate(joystickPrefabl);
            joystickLeftGO.name = "Joystick Left";
            joystickLeft = joystickLeftGO.GetComponent<Joystick>();

            //大的底部背景
            joystickLeftBG = Instantiate(joystickbgPrefabl);

            // UIManager holds the knob in slot 0 and its background in slot 1.
            UIManager.Joystick[0] = joystickLeftGO;
            UIManager.Joystick[1] = joystickLeftBG;
        }
    }

    private void Start()
    {
        var joystickLeftGUITexture = joystickLeftGO.GetComponent<GUITexture>();
        var joystickLeftBGGUITexture = joystickLeftBG.GetComponent<GUITexture>();

        // Width and height both use Screen.width, so each texture is square. On 1920x1080 the knob
        // starts at (151.68, 191.16) and is 240 px wide; the background starts at (115.2, 156.6)
        // and is 312.96 px.
        joystickLeftGUITexture.pixelInset = new Rect(Screen.width * 0.079f, Screen.height * 0.177f, Screen.width * 0.125f, Screen.width * 0.125f);
        joystickLeftBGGUITexture.pixelInset = new Rect(Screen.width * 0.06f, Screen.height * 0.145f, Screen.width * 0.163f, Screen.width * 0.163f);

        // Only the camera's yaw is used, so pushing the stick up moves along the camera's forward
        // on the ground plane; it is computed once, so later camera turns do not change it.
        screenMovementSpace = Quaternion.Euler(0, mainCameraTransform.eulerAngles.y, 0);
        screenMovementForward = screenMovementSpace * Vector3.forward;
        screenMovementRight = screenMovementSpace * Vector3.right;
    }

    private void OnDisable()
    {
        if (joystickLeft)
        {
            joystickLeft.enabled = false;
        }
    }

    private void OnEnable()
    {
        if (joystickLeft)
        {
            joystickLeft.enabled = true;
        }
    }

    private void FixedUpdate()
    {
        motor.movementDirection = joystickLeft.position.x *
            screenMovementRight +
            joystickLeft.position.y * screenMovementForward;
        motor.facingDirection = motor.movementDirection;
        // Vector3 is copied here before the clamp below, so the camera preview and cursor keep the
        // raw stick length; facingDirection was also set before the clamp.
        var cursorWorldPosition = motor.movementDirection;
        // Only lengths above 1 are normalized: a stick at (1, 1) gives length 1.41, scaled to 1;
        // (0.3, 0.4) keeps 0.5.
        if (motor.movementDirection.sqrMagnitude > 1)
        {
            motor.movementDirection.Normalize();
        }

        //默认高度
        character.position = new Vector3(character.position.x, 0.5f, character.position.z);
        //边界处理
        Vector3 limitPos = character.position;
        Vector3 changePos = limitPos;
        // These bounds clamp only the camera's target, not the character; at x = 90 the camera
        // aims as if x were 77 and stops following.
        if (limitPos.z > 38)
        {
            changePos = new Vector3(changePos.x, changePos.y, 38);
        }
        if (limitPos.z < -60)
        {
            changePos = new Vector3(changePos.x, changePos.y, -60);
        }
        if (limitPos.x > 77)
        {
            changePos = new Vector3(77, changePos.y, changePos.z);
        }
        if (limitPos.x < -77)
        {
            changePos = new Vector3(-77, changePos.y, changePos.z);
        }
        mainCameraTransform.position = Vector3.SmoothDamp(mainCameraTransform.position, changePos + initOffsetToPlayer + cursorWorldPosition * cameraPreview, ref cameraVelocity, cameraSmoothing);

        HandleCursorAlignment(cursorWorldPosition);
    }

    /// <summary>
    /// Returns the point at the distance Plane.Raycast reports along the ray.
    /// </summary>
    public static Vector3 PlaneRayIntersection(Plane plane, Ray ray)
    {
        float dist;
        plane.Raycast(ray, out dist);
        return ray.GetPoint(dist);
    }

    public static Vector3 ScreenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera camera)
    {
        var ray = camera.ScreenPointToRay(screenPoint);
        return PlaneRayIntersection(plane, ray);
    }

    private void HandleCursorAlignment(Vector3 cursorWorldPosition)
    {
        if (!cursorObject)
        {
            return;
        }

        cursorObject.position = cursorWorldPosition;
        // The system cursor shows only while the mouse is outside the game window.
        Cursor.visible = (Input.mousePosition.x < 0.0f) || (Input.mousePosition.x > Screen.width) || (Input.mousePosition.y < 0.0f) || (Input.mousePosition.y > Screen.height);

        // With no facing direction the cursor keeps its current rotation.
        var cursorFacingWorldCamera = cursorObject.rotation;
        if (motor.facingDirection != Vector3.zero)
        {
            cursorFacingWorldCamera = Quaternion.LookRotation(motor.facingDirection);
        }

        // Screen-space vector from the tank's point, raised cursorPlaneHeight along its up, to the
        // mouse; z is dropped so only screen direction counts.
        var screenMovementVector = (Input.mousePosition - mainCamera.WorldToScreenPoint(transform.position + character.up * cursorPlaneHeight));
        screenMovementVector.z = 0;
        var cursorFacingCameraEulerAngles =
            mainCameraTransform.rotation *
            Quaternion.LookRotation(screenMovementVector, -Vector3.forward);
        // cursorFacingCamera blends the two: 0 faces the stick direction, 1 faces the mouse
        // direction on screen.
        cursorObject.rotation = Quaternion.Slerp(cursorFacingWorldCamera, cursorFacingCameraEulerAngles,
                                                 cursorFacingCamera);
        // Depth of the cursor along the camera's forward, scaled by 0.1, used as a distance-based
        // size.
        var distanceFromCamera =
            0.1f * Vector3.Dot(cursorWorldPosition - mainCameraTransform.position, mainCameraTransform.forward);
        // Facing length 0.5 or less gives 0.7, 4 or more gives 1.0; a length of 2.25 maps to 0.5
        // and so 0.85.
        var scaleOfControlDirection = Mathf.Lerp(0.7f, 1.0f,
                                                 Mathf.InverseLerp(0.5f, 4, motor.facingDirection.magnitude));
        // cursorSmallerWithDistance at 0 uses the depth size, at 1 a constant size of 1.
        cursorObject.localScale = Vector3.one * Mathf.Lerp(distanceFromCamera, 1, cursorSmallerWithDistance) *
            scaleOfControlDirection;

        // O/P and K/L change the two blend factors by 0.5 per second, each clamped to 0..1.
        if (Input.GetKey(KeyCode.O))
        {
            cursorFacingCamera += Time.deltaTime * 0.5f;
        }
        if (Input.GetKey(KeyCode.P))
        {
            cursorFacingCamera -= Time.deltaTime * 0.5f;
        }
        cursorFacingCamera = Mathf.Clamp01(cursorFacingCamera);

        if (Input.GetKey(KeyCode.K))
        {
            cursorSmallerWithDistance += Time.deltaTime * 0.5f;
        }
        if (Input.GetKey(KeyCode.L))
        {
            cursorSmallerWithDistance -= Time.deltaTime * 0.5f;
        }
        cursorSmallerWithDistance = Mathf.Clamp01(cursorSmallerWithDistance);
    }
}
