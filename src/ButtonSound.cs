/*
 * Caches the AudioSource on the object named "Soundeffect (11)" at Start and plays it whenever
 * playbuttonSound is called.
 */
using UnityEngine;


    public class ButtonSound : MonoBehaviour
    {
        public GameObject soundobj;
        public AudioSource soundsource;

        void Start()
        {
        soundobj = GameObject.Find("Soundeffect (11)");
        soundsource = soundobj.GetComponent<AudioSource>();
        }

        public void playbuttonSound()
        {
            soundsource.Play();
        }
   
    }
