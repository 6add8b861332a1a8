/*
 * Drives a Unity camera through two independent per-frame behaviours: a vertical follow mode
 * chosen by SwitchCameraType(CameraType) and a zoom mode chosen by
 * SwitchCameraType(CameraSizeType). Each switch stores a method in a delegate field. Update calls
 * the zoom delegate first, then calls the follow delegate only when a camera is set and listening
 * is on. Builder attaches the component to an existing camera. Start spawns a background quad
 * parented to the camera, resets the camera to z = -10 and applies the initial zoom and follow
 * modes. The follow modes reach the player through the GameState held by the app's state machine.
 */
using UnityEngine;


public class CameraController : MonoBehaviour {


    /// <summary>
    /// Background instance created in Start, one unit further along z than the camera and parented
    /// to it, so it moves with every follow step; ToTransparent fades its material colour.
    /// </summary>
    public GameObject m_cameraBackGround;

    public Camera m_camera;

    private delegate void OnUpdate();
    /// <summary>
    /// Follow behaviour called from Update; null means no follow, as set by the plain shake modes
    /// and Ending.
    /// </summary>
    private OnUpdate m_onUpdate;

    private delegate void OnSize();
    /// <summary>
    /// Zoom behaviour called from Update; it runs even when m_isListen is false or the follow
    /// delegate is null.
    /// </summary>
    private OnSize m_onSize;


    public CameraType m_cameraType;

    public GameObject slowCamera;

    private CameraFilterPack_Blur_Movie _blurSpt;


    /// <summary>
    /// Adds this component to the given camera's own GameObject, so transform and
    /// m_camera.transform are the same object. slowCamera is taken from a child named "Camera", so
    /// the camera is expected to have one.
    /// </summary>
    public static CameraController Builder(Camera camera)
    {

        CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
        cameraController.m_camera = camera;

        //慢动作
        cameraController.slowCamera = camera.transform.Find("Camera").gameObject;
        cameraController._blurSpt = camera.transform.GetComponent<CameraFilterPack_Blur_Movie>();

        cameraController.SetSlow(false);

        return cameraController;
    }

    /// <summary>
    /// Last position read from the player or cannon. Only its y is used; follow modes keep the
    /// camera's own x and z.
    /// </summary>
    private Vector3 m_target = Vector3.zero;
    /// <summary>
    /// Scales every Lerp factor. With the default 5 and a 60 fps frame (deltaTime about 0.0167), t
    /// is about 0.083, so each frame closes roughly 8% of the remaining gap and the camera eases in
    /// without landing exactly.
    /// </summary>
    public float m_speed = 5.0f;
    public float m_sizeMax = 5.0f;
    public float m_sizeMin = 4.0f;

    /// <summary>
    /// When false, Update skips the follow delegate but still runs the zoom delegate.
    /// </summary>
    public bool m_isListen = true;
    public GameState GetGameState
    {
        // Looks the state up on every access, so each follow method resolves the player afresh
        // every frame.
        get { return ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME); }
    }

    public CameraSizeType m_cameraSizeType = CameraSizeType.START;
    void Start() {

        m_cameraBackGround = Instantiate(LoadController.Load<GameObject>("GamePrefab/GamePre/OtherObj/CameraBackGround"), transform.position + new Vector3(0, 0, 1), Quaternion.identity);
        m_cameraBackGround.transform.parent = m_camera.transform;

        m_camera.transform.position = new Vector3(0, 0, -10);
        // Seeds the target from the reset position before any follow mode runs.
        m_target = m_camera.transform.position;
        // Zoom mode is applied before follow mode. With the default START, this snaps
        // orthographicSize to 1 and fades the background, so the scene opens zoomed in and eases
        // out to 5.
        SwitchCameraType(m_cameraSizeType);


        SwitchCameraType(m_cameraType);


    }

    /// <summary>
    /// true starts from opaque black and fades to fully clear over 2 seconds; false starts clear
    /// and fades to 15% black over 2 seconds. The colour is set first so the tween always starts
    /// from a known value.
    /// </summary>
    public void ToTransparent(bool istransparent)
    {
        if (istransparent)
        {
            m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 1);
            iTween.ColorTo(m_cameraBackGround, new Color(0, 0, 0, 0), 2);
        }
        else
        {
            m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
            iTween.ColorTo(m_cameraBackGround, new Color(0, 0, 0, 0.15f), 2);
        }

    }


    /// <summary>
    /// Height above the player used by the rocket modes: ready and exit ramp it between 3 and 5,
    /// and stay holds it at 5.
    /// </summary>
    private float rocket_value = 3.0f;
    void Update() {

        if (m_onSize != null)
        {
            m_onSize();
        }

        if (m_camera == null)
        {
            return;
        }

        if (m_isListen == false)
        {
            return;
        }

        if (m_onUpdate != null)
        {
            m_onUpdate();
        }



    }



    #region----视角切换----
    public void SwitchCameraType(CameraType cameraType)
    {

        m_cameraType = cameraType;

        // Modes that shake the camera itself clear the follow delegate so nothing overwrites the
        // tween's position; the camera then stays put until another mode is chosen. The
        // parent-shake modes keep a follow delegate because the shake moves the parent, leaving
        // the camera's own position to the follow.
        switch (cameraType)
        {
            case CameraType.NULL:
                m_onUpdate = OnUpdateUI;
                break;
            case CameraType.LOOKCANNON:
                m_onUpdate = OnUpdateCannon;
                break;
            case CameraType.LOOKPLAYER:
                m_onUpdate = OnUpdatePlayer;
                break;
            case CameraType.SHAKE:
                m_onUpdate = null;
                iTween.ShakePosition(m_camera.gameObject, iTween.Hash("amount", new Vector3(.1f, .1f, 0f), "time", 0.8f));
                break;
            case CameraType.SHAKEFree:
                m_onUpdate = null;
                iTween.ShakePosition(m_camera.gameObject, iTween.Hash("amount", new Vector3(.1f, .1f, 0f), "time", 0.3f));
                break;
            case CameraType.SHAkEparent:
                m_onUpdate = OnUpdatePlayer;
                iTween.ShakePosition(m_camera.transform.parent.gameObject, iTween.Hash("amount", new Vector3(1f, 1f, 0f), "time", 0.3f));
                break;
            case CameraType.SHAkELaser:
                m_onUpdate = OnUpdateCombos;
                iTween.ShakePosition(m_camera.transform.parent.gameObject, iTween.Hash("amount", new Vector3(.1f, .1f, 0f), "time", 0.7f));
                break;

            case CameraType.ChestFollow:
                m_onUpdate = OnUpdateChestFollow;
                break;
            case CameraType.Ending:
                m_onUpdate = null;
                break;
            // Each rocket mode resets rocket_value to its starting height, so re-entering a mode
            // begins from a known offset.
            case CameraType.LookRocketReady:
                rocket_value = 3.0f;
                m_onUpdate = OnUpdateRocketReady;
                break;
            case CameraType.LookRocketStay:
                rocket_value = 5f;
                m_onUpdate = OnUpdateRocketStay;
                break;
            case CameraType.LookRocketExit: 
                rocket_value = 5f;
                m_onUpdate = OnUpdateRocketExit;
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// Uses MoveTowards, a constant 10 units per second toward 2 above the player, instead of the
    /// eased Lerp the other modes use.
    /// </summary>
    private void OnUpdateChestFollow() {

        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.MoveTowards(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * 10f);
        }
    }

    /// <summary>
    /// Aims 5 units above the player with a slow factor of 2 per second.
    /// </summary>
    private void OnUpdateCombos()
    {

        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 5, m_camera.transform.position.z), Time.deltaTime * 2);
        }
    }
    #endregion

    #region----镜头切换----
    /// <summary>
    /// Player x captured once when ENLARGE_Player is chosen; later player movement does not change
    /// it.
    /// </summary>
    private float ENLARGE_Player_X;
    public void SwitchCameraType(CameraSizeType cameraSizeType)
    {

        m_cameraSizeType = cameraSizeType;

        switch (cameraSizeType)
        {
            case CameraSizeType.ENLARGE_Player:

                // Reads the static player instance, unlike the follow modes, which go through the
                // game state.
                ENLARGE_Player_X = PlayerController.instance.transform.position.x;
                m_onSize = OnPlayerEnlarge;
                break;
            case CameraSizeType.NARROW_Player:
                m_onSize = OnPlayerNarrow;
                break;
            case CameraSizeType.ENLARGE:
                m_onSize = OnEnlarge;
                break;
            case CameraSizeType.NARROW:
                m_onSize = OnNarrow;
                break;
            case CameraSizeType.START:

                // Snaps the size before the zoom delegate eases it, so the lerp has a fixed start.
                m_camera.orthographicSize = 1f;
                m_onSize = OnStart;


                ToTransparent(true);
                break;
            case CameraSizeType.OVER:
                m_camera.orthographicSize = 5f;
                m_onSize = OnOver;
                ToTransparent(false);
                break;
            default:
                break;
        }

    }


    private void OnPlayerEnlarge()
    {
        // Moves to the captured player x and z = -6 at twice the zoom rate while the size eases
        // toward m_sizeMin (default 4). OnPlayerNarrow reverses this, toward x = 0, z = -10 and
        // m_sizeMax.
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(ENLARGE_Player_X, m_camera.transform.position.y, -6.0f), Time.deltaTime * m_speed * 2);

        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMin, Time.deltaTime * m_speed);
    }

    private void OnPlayerNarrow()
    {
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(0, m_camera.transform.position.y, -10.0f), Time.deltaTime * m_speed * 2);
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMax, Time.deltaTime * m_speed);
    }


    private void OnUpdatePlayer()
    {


        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * m_speed);
        }
    }

    private void OnUpdateRocketReady() {

        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // Adds 0.01 per call, not per second, so going from 3 to 5 takes 200 frames, about 3.3
            // seconds at 60 fps; the clamp then holds 5.
            rocket_value += 0.01f;
            if (rocket_value > 5.0f) {
                rocket_value = 5.0f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }


    private void OnUpdateRocketStay()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }

    private void OnUpdateRocketExit() {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // Mirrors the ready ramp downward, from 5 to 3 in 200 frames.
            rocket_value -= 0.01f;
            if (rocket_value < 3.0f) {
                rocket_value = 3.0f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6);
        }
    }
    
    private void OnUpdateUI()
    {

        // Only the Default UI system drives the camera from the menu scroll view.
        if (GameLauncher.instance.gameUISystem == UISystemType.Default)
        {
            float m_x = GameStartViewModule.m_MainScrollView.localPosition.x;
            // Maps the scroll offset to world x as -0.008 * scrollX - 8, so scrollX 0 gives -8 and
            // scrollX -1000 gives 0. It writes this component's own transform, which Builder makes
            // the camera's.
            transform.position = new Vector3(m_x * uiValue * -1 - 8, transform.position.y, transform.position.z);
        }

    }

    public float uiValue = 0.008f;


    private void OnUpdateCannon()
    {
        // Both the player and its current cannon must exist; otherwise the camera holds still.
        if (GetGameState.GetGameController.GetPlayerController != null && GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase() != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase().gameObject.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2, m_camera.transform.position.z), Time.deltaTime * m_speed);
        }
    }

    private void OnEnlarge()
    {
        OnMathfLerp(m_sizeMin, 1);
    }

    private void OnNarrow()
    {
        OnMathfLerp(m_sizeMax, 1);
    }

    private void OnStart()
    {
        OnMathfLerp(5, 0.5f);
    }

    private void OnOver()
    {
        OnMathfLerp(1, 0.1f);
    }
    /// <summary>
    /// Eases orthographicSize toward b with factor deltaTime * m_speed * speedscale. OnOver passes
    /// 0.1, so at m_speed 5 the factor is deltaTime * 0.5, a slow zoom-in to 1.
    /// </summary>
    private void OnMathfLerp(float b, float speedscale)
    {
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, b, Time.deltaTime * m_speed*speedscale);
    }


    #endregion


    /// <summary>
    /// Removes the background and this component only; the camera GameObject stays.
    /// </summary>
    public void DestroyLocal()
    {
        Destroy(m_cameraBackGround);
        Destroy(this);
    }

    
    public void SetSlow(bool mValue)
    {

          //慢镜头


    }



}
