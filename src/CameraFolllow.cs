using UnityEngine;

/// <summary>
/// Follows the player, as FixedCamera follows the boss. BossMode hands the camera to FixedCamera
/// and PlayerMode takes it back.
/// </summary>
public class CameraFolllow : MonoBehaviour
{
    public GameObject player;
    public float timeOffset;
    public Vector3 posOffset;
    public FixedCamera fixedCamera;

    private Vector3 velocity;

    void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position, player.transform.position + posOffset, ref velocity, timeOffset);
    }

    public void BossMode()
    {
        enabled = false;
        fixedCamera.enabled = true;
    }

    public void PlayerMode()
    {
        fixedCamera.enabled = false;
        enabled = true;
    }
}
