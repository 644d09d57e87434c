/*
 * Opens settings through the Setting component on the GameManager object, which it finds by name
 * on every click.
 */
using UnityEngine;

public class MainMenuSettingButton : MonoBehaviour
{

    public Setting setting;

    public void openSetting()
    {
        setting = GameObject.Find("GameManager").GetComponent<Setting>();
        setting.OpenSetting();
    }
}
