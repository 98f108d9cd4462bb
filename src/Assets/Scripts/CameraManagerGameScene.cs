/*
 * Moves the camera rig toward the head minion during play, and passes camera requests on to the
 * CameraController found under the main camera. Awake records the main camera's local position and
 * rotation and the rig's default position, and puts the rig at that default. CameraChangeToMain
 * later restores these values. SetHeadminion must supply the follow target before the PLAY state,
 * because FollowPlayer and ChangetCameraAimHeadMinion both read it.
 */
using UnityEngine;

public class CameraManagerGameScene : _ConstData
{
    /// <summary>
    /// A copy of the game state, refreshed every Update before GameProcess checks it.
    /// </summary>
    public int t_nGameState;
    private GameStateManager g_GameMangerScript;

    public GameObject obj_MainCamera;
    public GameObject obj_UI_Camera;

    //* Camera 초기화
    private Transform obj_TargetPlayerTransform;

    /// <summary>
    /// Captured once in InitState. CameraChangeToMain uses them to return the rig and the main
    /// camera to their starting pose.
    /// </summary>
    private Vector3 v_DefaultCameraManagerPos;
    private Vector3 v_DefaultCameraPos;
    private Quaternion q_DefaultCameraRotate;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the per-frame lerp fraction in FollowPlayer.
    /// </summary>
    private float f_CameraMoveSpeed = 8.0f;

    public GameObject obj_Camera_Default_Pos;

    private CameraController g_CameraControllerScript;

    private Vector3 v_CapsuleCameraPos;

    void Awake()
    {
        InitState();
    }

    private void InitState()
    {
        // The GameStateManager object must exist. obj_MainCamera and obj_Camera_Default_Pos must
        // be assigned in the inspector before Awake.
        g_GameMangerScript = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
        v_DefaultCameraPos = obj_MainCamera.transform.localPosition;
        q_DefaultCameraRotate = obj_MainCamera.transform.localRotation;
        v_DefaultCameraManagerPos = obj_Camera_Default_Pos.transform.localPosition;
        gameObject.transform.localPosition = v_DefaultCameraManagerPos;
        // GetComponentInChildren also checks the main camera object itself, so the
        // CameraController may sit on it or on any child.
        g_CameraControllerScript = obj_MainCamera.transform.GetComponentInChildren<CameraController>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        t_nGameState = g_GameMangerScript.GetGameState();
        GameProcess();
    }

    private void LateUpdate()
    {
    }

    private void GameProcess()
    {
        switch (t_nGameState)
        {
            // PLAY is the only state handled here, so the rig stays put in every other state.
            case GAME_STATE_PLAY:
                FollowPlayer();
                break;
        }
    }

    /// <summary>
    /// Stores the transform used as the follow and look target. It must be set before PLAY begins.
    /// </summary>
    public void SetHeadminion(Transform headminion)
    {
        obj_TargetPlayerTransform = headminion;
    }

    private void FollowPlayer()
    {
        // Each frame the rig moves a fraction deltaTime × 8 of the remaining gap. At 60 fps that
        // is about 0.133, so roughly 13% of the distance closes per frame and the rig eases in
        // behind the target.
        transform.position = Vector3.Lerp(transform.position, obj_TargetPlayerTransform.position, Time.deltaTime * f_CameraMoveSpeed);
    }

    private void CameraChangeToCapsule()
    {
    }

    //* UIManagerGameScene.ReturnToOriginal
    public void CameraChangeToMain()
    {
        // The local pose is restored first. The CameraController then re-aims at the stage-wait
        // view and tweens the zoom back to the 5.5 size.
        obj_MainCamera.transform.localPosition = v_DefaultCameraPos;
        obj_MainCamera.transform.localRotation = q_DefaultCameraRotate;
        gameObject.transform.localPosition = v_DefaultCameraManagerPos;
        g_CameraControllerScript.LookAtStageWaitViewPoint();
    }

    public void ChangeCameraOrthoSize(float OtrhoSize, float duration)
    {
        g_CameraControllerScript.ChangeCameraOrthoSize(OtrhoSize, duration);
    }

    public void ChangetCameraAimHeadMinion()
    {
        // Passes the stored head-minion transform, so SetHeadminion must have been called first.
        g_CameraControllerScript.LookAtHeadMinion(obj_TargetPlayerTransform);
    }

    public void LookAtStageSelecterViewPoint()
    {
        g_CameraControllerScript.LookAtStageSelecterViewPoint();
    }

    public void SetBlurEffect(bool state, float blurSize, int blurIterations)
    {
        g_CameraControllerScript.SetBlurEffect(state, blurSize, blurIterations);
    }

    public void SetMotionblurEffect(bool state)
    {
        g_CameraControllerScript.SetMotionBlurEffect(state);
    }

    public void SetUICameraActive(bool state)
    {
        obj_UI_Camera.SetActive(state);
    }
}
