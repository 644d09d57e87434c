/*
 * Makes a 3D item pickable. On spawn it is flung by a random impulse, and hovering highlights it
 * and shows its name beside the cursor. Dragging it while settingClose is true destroys it and
 * passes its idNumber to the InventoryController before calling SpecificItem. Each frame it
 * refreshes settingClose from the GameManager's Setting component.
 */
using UnityEngine;
using UnityEngine.UI;

public class Disappear : MonoBehaviour
{
    private bool isShowTip = false;

    public string Itemname;
    public MeshRenderer meshRenderer;
    public Color focusColor;
    public InventoryController inventoryController;
    /// <summary>
    /// This is copied into InventoryController.IdNumber just before SpecificItem is called on
    /// pickup.
    /// </summary>
    public int idNumber;
    public GameObject mainCamera;
    
    private Rigidbody selfBody;
    private Color DefaultColor;
    private Vector3 mousePosInWorld;
    private GameObject gameManager;
    private bool settingClose;

    private Transform myTransform;
    private Rigidbody myRigidbody;
    public GameObject objPicksound;
    public AudioSource PickupSound;
    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.Find("Main Camera");
        inventoryController = mainCamera.GetComponent<InventoryController>();

        DefaultColor = meshRenderer.material.color;

        gameManager = GameObject.Find("GameManager");

        myTransform = this.gameObject.GetComponent<Transform>();
        myRigidbody = this.gameObject.GetComponent<Rigidbody>();
        // Random.Range with int arguments excludes the upper bound, so x and z are whole numbers
        // from -10 to 9, and y is from 0 to 9.
        myRigidbody.AddForce(new Vector3(Random.Range(-10, 10), Random.Range(0, 10), Random.Range(-10, 10)), ForceMode.Impulse);
        objPicksound = GameObject.Find("Soundeffect (9)");
        PickupSound = objPicksound.GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // The cursor is projected at the object's own depth from the camera, so mousePosInWorld
        // lies in the plane the object is drawn in.
        Vector3 screen = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = screen.z;
        mousePosInWorld = Camera.main.ScreenToWorldPoint(mousePos);

        // This is read each frame, so OnMouseDrag acts on the SettingClose value from the latest
        // Update.
        Setting setting = gameManager.GetComponent<Setting>();
        settingClose = setting.SettingClose;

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
            style.normal.textColor = Color.blue;
            // GUI rects start at the top-left while Input.mousePosition starts at the bottom-left,
            // hence Screen.height minus y. The label sits 100 px left of and 30 px below the
            // cursor.
            GUI.Label(new Rect(Input.mousePosition.x - 100, Screen.height - Input.mousePosition.y + 30, 100, 100), Itemname, style);
        }
    }

    public void OnMouseDrag()
    {
        // While settingClose is false, dragging does nothing.
        if (settingClose)
        {
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            Destroy(this.gameObject);
            inventoryController.IdNumber = idNumber;
            inventoryController.SpecificItem();
            // This reads selectedItem right after SpecificItem, so that call must leave it set.
            // Turning raycastTarget off lets pointer raycasts pass through the held item's image.
            inventoryController.selectedItem.GetComponent<Image>().raycastTarget = false;
            PickupSound.Play();

        }

    }
    private void OnMouseDown()
    {

    }

    public void OnMouseUp()
    {

    }
}
