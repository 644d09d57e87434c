/*
 * Copies a SpriteRenderer's current sprite onto a UI Image every frame. A nonzero idEnt turns the
 * image to face the opposite way once, then idEnt resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteToUi : MonoBehaviour
{
    public SpriteRenderer sr;
    public Image image;
    public int idEnt;
    void Update()
    {
        image.sprite = sr.sprite;
        if(idEnt != 0){
            image.transform.forward = -image.transform.forward;
            idEnt =0;

        }
    }
}
