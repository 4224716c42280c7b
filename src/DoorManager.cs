using UnityEngine;

public class DoorManager : MonoBehaviour
{
    public GameObject door;

    public void CloseDoor()
    {
        door.SetActive(true);
    }
}
