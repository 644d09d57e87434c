/*
 * Turns a 3D object into a scene exit. Hovering highlights it and shows its name in red beside the
 * cursor. Clicking it, or any collider entering its trigger, loads Scenename and places the player
 * object at (0, 0, -8) with zero rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesTransition : MonoBehaviour
{

    public string Itemname;
    public string Scenename;
    public MeshRenderer meshRenderer;
    public Color focusColor;
    public GameObject player;
    private bool isShowTip = false;
    private Color DefaultColor;
    // Start is called before the first frame update
    void Start()
    {
        DefaultColor = meshRenderer.material.color;
        // The player is looked up once by name, so an object named "player" must exist when this
        // object starts.
        player = GameObject.Find("player");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseEnter()
    {
        isShowTip = true;
        meshRenderer.material.color = focusColor;
    }
    public void OnMouseExit()
    {
        isShowTip = false;
        meshRenderer.material.color = DefaultColor;
    }

    public void OnGUI()
    {
        if (isShowTip)
        {
            GUIStyle style = new GUIStyle();
            style.fontSize = 30;
            style.normal.textColor = Color.red;
            GUI.Label(new Rect(Input.mousePosition.x - 100, Screen.height - Input.mousePosition.y + 30, 100, 100), Itemname, style);
        }
    }
    private void OnMouseDown()
    {
        // LoadScene completes on a later frame, so the player is moved in the same frame the load
        // is requested.
        SceneManager.LoadScene(Scenename);
        player.transform.position = new Vector3(0, 0, -8);
        player.transform.rotation = Quaternion.Euler(0, 0, 0);

    }

    /// <summary>
    /// No tag or layer is checked, so any collider entering the trigger starts the load.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        SceneManager.LoadScene(Scenename);
       player.transform.position = new Vector3(0, 0, -8);
        player.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
