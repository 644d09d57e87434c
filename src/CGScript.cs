using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Plays animator states by index into CGNames.
/// </summary>
public class CGScript : MonoBehaviour
{
    public Animator CGControl;
    public string[] CGNames;


    // Start is called before the first frame update
    
    void Start()
    {
        
    }

    public void PlayCG(int CGnumber)
    {
        // An index past the end of CGNames throws.
        CGControl.Play(CGNames[CGnumber]);
    }

    // Update is called once per frame
    void Update()
    {
        // The H key always plays entry 2, so CGNames needs at least three entries.
        if(Input.GetKeyDown(KeyCode.H)){
            PlayCG(2);
        }
    }
}
