using UnityEngine;

public class SanglierPatrol : Zip_Patrol
{
    // The patrol stops where it is.
    public void SetActiveFalse()
    {
        enabled = false;
    }
}
