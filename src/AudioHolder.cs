/*
 * Holds the music and sound-effect sources, switches between the default and battle music, and
 * keeps both music sources at the volume of the GameManager's Setting slider. Sound effects are
 * played by index from Soundeffect.
 */
using UnityEngine;

public class AudioHolder : MonoBehaviour
{
    public AudioSource[] Soundeffect = new AudioSource[11];
    public AudioSource DefaultAudio;
    public AudioSource BattleAudio;

    private Setting setting;
    void Start()
    {
        setting = GameObject.Find("GameManager").GetComponent<Setting>();
       
    }
    private void Update()
    {
        // The volume is copied every frame, so slider changes apply on the next frame. Start must
        // have found the Setting first.
        DefaultAudio.volume = setting.volumeslider.value;
        BattleAudio.volume = setting.volumeslider.value;
    }

    public void UseDefaultAudio()
    {
        BattleAudio.Stop();
        DefaultAudio.Play();
    }

    public void UseBattleAudio()
    {
        BattleAudio.Play();
        DefaultAudio.Stop();
    }

    public void battleHiteffect1(){
        Soundeffect[0].Play();
    }

    public void battleHiteffect2(){
        Soundeffect[1].Play();
    }

    public void battleHiteffect3(){
        Soundeffect[2].Play();
    }

    public void battleHiteffect4(){
        Soundeffect[3].Play();
    }

    public void battleHiteffect5(){
        Soundeffect[4].Play();
    }

    /// <summary>
    /// This plays the same source as battleHiteffect5.
    /// </summary>
    public void GameOverSound(){
        Soundeffect[4].Play();
    }
}
