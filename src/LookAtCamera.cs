/*
 * Each frame, turns the object toward the camera, optionally using only one axis of the offset,
 * then moves it to the mouse one unit in front of the main camera. Clicking it replaces it with a
 * new copy of obj at the same pose.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public GameObject obj;

    [Header("Select the axis to be fixed")]
    public SelectXYZ selectXYZ = SelectXYZ.None;

    [Header("Camera")]
    public Camera cameraToLookAt;


    // Update is called once per frame
    void Update()
    {
        //针对没有临时拖入相机的情况
        if (cameraToLookAt == null)
        {
            cameraToLookAt = Camera.main;
        }
        //朝向相机的方向
        Vector3 v = cameraToLookAt.transform.position - transform.position;


        // Example with x: v keeps only the x offset, so the look target becomes the camera
        // position with x replaced by the object's own x. With None, v is zero and the object
        // looks straight at the camera.
        switch (selectXYZ)
        {
            case SelectXYZ.x:
                v.y = v.z = 0.0f;
                break;
            case SelectXYZ.y:
                v.x = v.z = 0.0f;
                break;
            case SelectXYZ.z:
                v.x = v.y = 0.0f;
                break;
            case SelectXYZ.None:
                v.x = v.y = v.z = 0.0f;
                break;
        }
        //后面的代码赋给了物体的朝向，看作相机的反方向，让正面朝向相机
        transform.LookAt(cameraToLookAt.transform.position - v);


        
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1);

        transform.position = Camera.main.ScreenToWorldPoint(mousePos);

    }

    private void OnMouseDown()
    {
        Destroy(this.gameObject);
        Instantiate(obj, this.transform.position, this.transform.rotation);


    }
}
