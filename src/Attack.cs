using UnityEngine;

/// <summary>
/// Holds three item grids through serialized fields only; its Start and Update are empty.
/// </summary>
public class Attack : MonoBehaviour
{
    [SerializeField] private ItemGrid itemGrid1;
    [SerializeField] private ItemGrid itemGrid2;
    [SerializeField] private ItemGrid itemGrid3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
