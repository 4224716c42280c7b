using UnityEngine;

public class Bat_Patrol : Zip_Patrol
{
    // The patrol stops where it is.
    public void SetActiveFalse()
    {
        enabled = false;
    }
}
