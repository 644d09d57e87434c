/*
 * Switches between four panels. All start hidden, and each Show method makes its own panel visible
 * and hides the other three, so after any Show call exactly one is shown.
 */
using UnityEngine;

public class EndSceneTrigger : MonoBehaviour
{
    public GameObject DefeatPanel1;  // 第一个失败场景
    public GameObject DefeatPanel2;  // 第二个失败场景
    public GameObject VictoryPanel; //lecture胜利场景
    public GameObject WinPanel;

    /// <summary>
    /// Start runs before the first Update, so a Show call made earlier, for example from another
    /// object's Awake, would be undone here.
    /// </summary>
    void Start()
    {
        // 初始时关闭所有画面
        DefeatPanel1.SetActive(false);
        DefeatPanel2.SetActive(false);
        WinPanel.SetActive(false);
        VictoryPanel.SetActive(false);

    }

    public void ShowDefeatPanel1()
    {
        DefeatPanel1.SetActive(true);
        DefeatPanel2.SetActive(false);
        WinPanel.SetActive(false);
        VictoryPanel.SetActive(false);
        
    }

    public void ShowDefeatPanel2()
    {
        DefeatPanel1.SetActive(false);
        DefeatPanel2.SetActive(true);
        WinPanel.SetActive(false);
        VictoryPanel.SetActive(false);
    }

    public void ShowVictoryPanel()
    {
        DefeatPanel1.SetActive(false);
        DefeatPanel2.SetActive(false);
        WinPanel.SetActive(false);
        VictoryPanel.SetActive(true);
    }

    public void ShowWinPanel()
    {
        DefeatPanel1.SetActive(false);
        DefeatPanel2.SetActive(false);
        WinPanel.SetActive(true);
        VictoryPanel.SetActive(false);
    }
}
