/*
 * Keeps one object tagged remain present across scene loads and destroys any extra copy that wakes
 * while another one exists.
 */
using UnityEngine;

public class DontDes : MonoBehaviour
{
    private void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("remain present").Length > 1)
        {
            Destroy(gameObject);
        }
        else { DontDestroyOnLoad(gameObject); }      
    }
}
