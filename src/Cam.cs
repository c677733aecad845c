using UnityEngine;

/// <summary>
/// Camera on "Main Camera": after each frame's movement it stands height above and distance
/// behind the truck along z. Truck_Drive.cameraSet sets height, distance and the rotation.
/// </summary>
public class Cam : MonoBehaviour
{
    public Transform target;
    public float height;
    public float distance;

    void LateUpdate()
    {
        transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
    }
}
