/*
 * Drives an action button that cycles between Attack, Defense and Inactive on each click and
 * redraws its label, text colour and sprite to match. Which rules a click follows depends on which
 * of the CombatHandler's button lists holds this GameObject. Player buttons share static attack
 * and defense lists across all instances, so clicking one button can send another back to
 * Inactive. Update makes the button non-interactable on every frame that the InventoryController
 * has a selected item, so clicks have no effect while an item is held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ActionButtonScript : MonoBehaviour
{
    /// <summary>
    /// Update reads this every frame, so it must be assigned before the first frame.
    /// </summary>
    public InventoryController inventoryController;
    /// <summary>
    /// These lists are static, so every instance uses them and they outlive scene loads; a destroyed
    /// player button leaves them in OnDestroy.
    /// </summary>
    private static List<ActionButtonScript> playerAttackButtons = new List<ActionButtonScript>();
    private static List<ActionButtonScript> playerDefenseButtons = new List<ActionButtonScript>();
    /// <summary>
    /// These lists are private, and only the enemy branch of ToggleState adds to them or removes
    /// from them, by moving a button between the two.
    /// </summary>
    private static List<ActionButtonScript> enemyAttackButtons = new List<ActionButtonScript>();
    private static List<ActionButtonScript> enemyDefenseButtons = new List<ActionButtonScript>();

    /// <summary>
    /// This is serialized, but Start overwrites it with Inactive, so every button begins inactive
    /// whatever the Inspector value is.
    /// </summary>
    public ButtonState currentState = ButtonState.Inactive;
    private Button buttonComponent;
    private TextMeshProUGUI buttonText;
    /// <summary>
    /// Its playerActionButtons and enemyActionButtons lists decide which branch ToggleState takes.
    /// A button in neither list does nothing when clicked.
    /// </summary>
    public CombatHandler combatHandler;

    public Sprite attackImage;    // 攻击图片
    public Sprite defenceImage;   // 防御图片
    public Sprite inactiveImage;  // 不活跃图片

    /// <summary>
    /// These are the label colours UpdateButtonVisuals applies, alongside the matching sprites
    /// above.
    /// </summary>
    private Color attackColor = Color.red;
    private Color defenseColor = Color.blue;
    private Color inactiveColor = Color.gray;
    

    public enum ButtonState
    {
        Attack,
        Defense,
        Inactive
    }



    void Start()
    {
        // Both components are cached here. SetInitialState below already redraws through them, and
        // Update reads buttonComponent every frame.
        buttonComponent = GetComponent<Button>();
        buttonText = GetComponentInChildren<TextMeshProUGUI>();

        buttonComponent.onClick.AddListener(ToggleState);
        SetInitialState(ButtonState.Inactive);
    }
    

    public void Update(){
        // This is re-evaluated every frame, so the button re-enables on the first frame after
        // selectedItem is cleared.
        if (inventoryController.selectedItem != null){
            buttonComponent.interactable=false; 
                
        }else{
            buttonComponent.interactable = true;   
        }
    }

    public void ToggleState()
    {
        // Every path that adds a player button to a list first clears that list's first entry, if
        // there is one. Starting from empty lists, each player list therefore holds at most one
        // button.
        if (combatHandler.playerActionButtons.Contains(gameObject))  // 判断逻辑
        {
            // Example: A is Attack and B is Defense. Clicking A sends B to Inactive and removes it
            // from the defense list, then moves A from the attack list to the defense list, which
            // leaves no attacker.
            if (currentState == ButtonState.Attack)
            {
                if (playerDefenseButtons.Count > 0)
                {
                    playerDefenseButtons[0].SetStateAndRemoveFromList(playerDefenseButtons[0], ButtonState.Defense, ButtonState.Inactive, playerDefenseButtons);
                }
                // The helper already sets this button to Defense, removes it from the attack list
                // and redraws it. The lines below only add it to the defense list.
                SetStateAndRemoveFromList(this, ButtonState.Attack, ButtonState.Defense, playerAttackButtons);
                currentState = ButtonState.Defense;
                playerDefenseButtons.Add(this);
            }
            else if (currentState == ButtonState.Defense)
            {
                // This mirrors the branch above. The current attacker, if any, goes Inactive, then
                // this button leaves the defense list and takes the attack slot.
                if (playerAttackButtons.Count > 0)
                {
                    playerAttackButtons[0].SetStateAndRemoveFromList(playerAttackButtons[0], ButtonState.Attack, ButtonState.Inactive, playerAttackButtons);
                }
                SetStateAndRemoveFromList(this, ButtonState.Defense, ButtonState.Attack, playerDefenseButtons);
                currentState = ButtonState.Attack;
                playerAttackButtons.Add(this);
            }
            else
            {
                // 对于攻击按钮只的单选逻辑
                // 先取消其他的攻击状态
                if (playerAttackButtons.Count > 0)
                {
                    playerAttackButtons[0].SetStateAndRemoveFromList(playerAttackButtons[0], ButtonState.Attack, ButtonState.Inactive, playerAttackButtons);
                }
                // 取消所有防御按钮的状态
                if (playerDefenseButtons.Count > 1)
                {
                    // This runs only when more than one defense button is listed, and it clears
                    // just the first of them. With one or no defense buttons, the defense list is
                    // left as it is.
                    playerDefenseButtons[0].SetStateAndRemoveFromList(playerDefenseButtons[0], ButtonState.Defense, ButtonState.Inactive, playerDefenseButtons);
                }
                currentState = ButtonState.Attack;
                playerAttackButtons.Add(this);
                UpdateButtonVisuals();
            }
        }
        else if (combatHandler.enemyActionButtons.Contains(gameObject))  // 判断逻辑
        {
            if (currentState == ButtonState.Attack)
            {
                // An enemy button changes state only if it is already in the list for its current
                // state. An Inactive enemy button, or one missing from its list, keeps its state
                // and is only redrawn.
                if (enemyAttackButtons.Contains(this))
                {
                    enemyAttackButtons.Remove(this);
                    enemyDefenseButtons.Add(this);
                    currentState = ButtonState.Defense;
                }
            }
            else if (currentState == ButtonState.Defense)
            {
                if (enemyDefenseButtons.Contains(this))
                {
                    enemyDefenseButtons.Remove(this);
                    enemyAttackButtons.Add(this);
                    currentState = ButtonState.Attack;
                }

            }
            // Player buttons redraw through the helper calls, or above when they leave Inactive.
            UpdateButtonVisuals();
        }
    }

    /// <summary>
    /// This sets the state without touching any list, so a button set this way is not counted in
    /// the shared lists until a click adds it.
    /// </summary>
    public void SetInitialState(ButtonState initialState)
    {
        currentState = initialState;
        UpdateButtonVisuals();
    }

    /// <summary>
    /// It overwrites the label text, text colour and sprite on every call, so it can be re-run at
    /// any time to resync the visuals with currentState.
    /// </summary>
    public void UpdateButtonVisuals()
    {
        switch (currentState)
        {
            case ButtonState.Attack:
                buttonText.text = "Attack";
                buttonText.color = attackColor;
                buttonComponent.image.sprite = attackImage;
                break;
            case ButtonState.Defense:
                buttonText.text = "Defense";
                buttonText.color = defenseColor;
                buttonComponent.image.sprite = defenceImage;
                break;
            case ButtonState.Inactive:
                buttonText.text = "Inactive";
                buttonText.color = inactiveColor;
                buttonComponent.image.sprite = inactiveImage; // 更新图片
                break;
        }
    }

    /// <summary>
    /// It changes only the button argument, not the instance it is called through, so calling it
    /// via any button gives the same result. Inside, currentState names the parameter, so the field
    /// is reached through button.currentState.
    /// </summary>
    public void SetStateAndRemoveFromList(ActionButtonScript button, ButtonState currentState, ButtonState newState, List<ActionButtonScript> buttonList)
    {
        button.currentState = newState;
        buttonList.Remove(button);
        button.UpdateButtonVisuals();
    }

    /// <summary>
    /// The enemy lists are not touched here.
    /// </summary>
    void OnDestroy()
    {
        playerAttackButtons.Remove(this);
        playerDefenseButtons.Remove(this);
    }
    

}
