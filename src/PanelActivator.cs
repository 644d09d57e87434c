/*
 * Each time this object is enabled, finds the object named "CharacterStu" and starts its MoveImage
 * slide.
 */
using UnityEngine;

public class PanelActivator : MonoBehaviour
{
    public MoveImage moveImage;
    public GameObject victorypanel;

    void OnEnable()
    {
        // 获取挂载物体追踪器的挂载物体
        victorypanel = GameObject.Find("CharacterStu");
        moveImage = victorypanel.GetComponent<MoveImage>();
        moveImage.TriggerMove();
    }
 }
