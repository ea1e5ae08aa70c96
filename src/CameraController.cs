using UnityEngine;

/// <summary>
/// Runs in the editor as well, so the camera keeps facing its target while the scene is being
/// edited.
/// </summary>
[ExecuteInEditMode]
public class CameraController : MonoBehaviour {

    public Transform CameraTransform;
    public Transform CameraPositionTransform;
    public Transform CameraTargetTransform;
    public GameObject CameraObject;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
        // Turns the camera to face the target every frame; position is left to other code.
        CameraTransform.LookAt(CameraTargetTransform);
    }
}
