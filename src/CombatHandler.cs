/*
 * Runs a turn-based fight between the player and one enemy. Rounds are driven by two flags that
 * Update polls. startRound clears the enemy's buttons and picks a new weighted attack and defence
 * among buttons that hold an item. endRound, set from outside, settles the round. To settle it,
 * each side's damage and defence are summed from the items placed in its buttons, and health, bars
 * and text are updated. HandleDeath then picks a defeat or victory panel by scene name and may
 * return to the Calendar scene after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class CombatHandler : MonoBehaviour
{
    public int playerMaxHealth = 5;
    private int playerCurrentHealth;
    public int playerCurrentShield;
    
    public int enemyMaxHealth = 5;
    private int enemyCurrentHealth;
    public int enemyCurrentShield;


    /// <summary>
    /// Incremented once per settled round in Update. currentRound copies it only at Start.
    /// </summary>
    public int roundCount = 1;
    private int currentRound;
    public bool inRound;
    public bool startRound;
    public bool endRound;
    public bool isDead;
    private int playerDamage;
    private int playerDefense;

    private int enemyDamage;
    private int enemyDefense;

    public List<GameObject> playerActionButtons = new List<GameObject>();
    public List<GameObject> enemyActionButtons = new List<GameObject>();

    public int playerDamageLeft;
    public int enemyDamageLeft;


    public UiHealthBar playerHealthBar;
    public UiHealthBar enemyHealthBar;
    public TMP_Text playerDamageText;
    public TMP_Text enemyDamageText;
    public TMP_Text playerHealthText;
    public TMP_Text enemyHealthText;
    public GameObject fail1;
    public GameObject fail2;
    public GameObject victoryLevel;
    public GameObject victoryGame;

    /// <summary>
    /// Both are reset after every settled round in Update.
    /// </summary>
    public bool playerHadShield = false;
    public bool enemyHadShield = false;

    [SerializeField] private InventoryController inventoryController;

    private void Start()
    {
        // Setting startRound makes the first Update pick the enemy's opening moves.
        playerCurrentHealth = playerMaxHealth;
        enemyCurrentHealth = enemyMaxHealth;
        currentRound = roundCount;
        startRound = true;
        playerHealthText.text = playerCurrentHealth.ToString();
        enemyHealthText.text = enemyCurrentHealth.ToString();

    }

    private void Update()
    {
        if (startRound)
        {
            StartRound();
            Debug.Log("round started");
        }
        // EndRound always leaves endRound false and startRound true. As a result, one settled
        // round is followed by a new enemy choice on the next frame.
        if (endRound)
        {
            roundCount++;
            EndRound();
            Debug.Log("round Ended");
            playerHadShield = false;
            enemyHadShield = false;
        }
    }

    private void HandleDeath()
    {
        // Player defeat is tested before enemy defeat, so when both reach 0 in the same round the
        // fail panel wins.
        if (SceneManager.GetActiveScene().name == "English" && playerCurrentHealth == 0)
        {
            fail1.SetActive(true);
        }
        else if ((SceneManager.GetActiveScene().name == "Math" || SceneManager.GetActiveScene().name == "PE") && playerCurrentHealth == 0)
        {
            fail2.SetActive(true);
        }
        else if (enemyCurrentHealth == 0 && SceneManager.GetActiveScene().name == "PE" || SceneManager.GetActiveScene().name == "Math")
        {
            // Flags the inventory for reload and returns to the Calendar scene three seconds later
            // through the coroutine.
            victoryLevel.SetActive(true);
            inventoryController.combatreload = true;
            StartCoroutine(ReturnToSceneAfterDelay("Calendar", 3.0f));
        }
        else if (SceneManager.GetActiveScene().name == "English" && enemyCurrentHealth == 0)
        {
            victoryGame.SetActive(true);
        }
        else
        {
            Debug.Log("returned to nothing");
            return;
        }
        Debug.Log("you died fool");
    }

    private void CalcDamage()
    {
        GetPlayerDamage();
        GetPlayerDefence();

        GetEnemyDamage();
        GetEnemyDefence();

        // Each side's loss is the attacker's total damage minus the defender's total defence,
        // floored at 0. For example, enemy damage 3 against player defence 1 costs the player 2.
        // Player damage 2 against enemy defence 4 costs the enemy 0.
        playerDamageLeft = enemyDamage - playerDefense;
        if (playerDamageLeft < 0) { playerDamageLeft = 0; }

        enemyDamageLeft = playerDamage - enemyDefense;
        if (enemyDamageLeft < 0) { enemyDamageLeft = 0; }



        int damageToPlayer = Mathf.Max(0, playerDamageLeft);
        int damageToEnemy = Mathf.Max(0, enemyDamageLeft);

        // Clamping keeps health in 0..max. From 1 health, a 3-point hit gives 0 rather than -2,
        // which HandleDeath's equality checks rely on.
        playerCurrentHealth = Mathf.Clamp(playerCurrentHealth - damageToPlayer, 0, playerMaxHealth);
        enemyCurrentHealth = Mathf.Clamp(enemyCurrentHealth - damageToEnemy, 0, enemyMaxHealth);

        // The bars take a fraction of max health: 3 of 5 gives 0.6.
        playerHealthBar.SetValue((float)playerCurrentHealth / playerMaxHealth);
        enemyHealthBar.SetValue((float)enemyCurrentHealth / enemyMaxHealth);

        // The text fields are crossed over: the player's label shows the damage dealt to the
        // enemy, and the enemy's label shows the damage dealt to the player.
        playerDamageText.text = damageToEnemy.ToString();
        enemyDamageText.text = damageToPlayer.ToString();

        playerHealthText.text = playerCurrentHealth.ToString();
        enemyHealthText.text = enemyCurrentHealth.ToString();

        Debug.Log("Player Final Damage: " + damageToPlayer.ToString());
        Debug.Log("Player Current Health: " + playerCurrentHealth.ToString());

        Debug.Log("Enemy Final Damage: " + damageToEnemy.ToString());
        Debug.Log("Enemy Current Health: " + enemyCurrentHealth.ToString());

    }

    public void EndRound()
    {
        CalcDamage();
        // Only one defeat is handled per call; the player is checked first.
        if (playerCurrentHealth <= 0)
        {
            HandleDeath();
            endRound = true;
        }
        else if (enemyCurrentHealth <= 0)
        {
            HandleDeath();
        }
        endRound = false;
        startRound = true;
    }
    private void StartRound ()
    {
        // Previous enemy choices and shields are cleared before new ones are picked, so at most
        // one attack and one defence button are active each round.
        ResetEnemyButtonsToInactive();
        playerCurrentShield = 0;
        enemyCurrentShield = 0;
        startRound = false;
        ChooseEnemyAttackAndDefenseButtons();
    }

    private ItemData FindItemDataInHierarchy(GameObject parent)
    {
        // Follows a fixed chain of child names: ActionGridHolder, then Grid(Clone), then
        // Item(Clone), the names Unity gives to instantiated prefabs. A missing link at any level
        // returns null, which callers treat as an empty button.
        Transform holder = parent.transform.Find("ActionGridHolder");
        if (holder != null)
        {
            Transform grid = holder.Find("Grid(Clone)");
            if (grid != null)
            {
                Transform item = grid.Find("Item(Clone)");
                if (item != null)
                {
                    InventoryItem inventoryItem = item.GetComponent<InventoryItem>();
                    if (inventoryItem != null)
                    {
                        return inventoryItem.itemData;
                    }
                }
            }
        }
        return null;
    }

    private void GetPlayerDamage()
    {
        // Reset on every call, then summed across all player buttons in the Attack state. Only
        // positive damage values are added, so an item with negative damage cannot reduce the
        // total.
        playerDamage = 0;

        foreach (GameObject button in playerActionButtons)
        {
            ActionButtonScript actionButton = button.GetComponent<ActionButtonScript>();
            if (actionButton != null && actionButton.currentState == ActionButtonScript.ButtonState.Attack)
            {
                Debug.Log("finding itemData");

                ItemData itemData = FindItemDataInHierarchy(button);

                Debug.Log("data found");

                if (itemData != null)
                {
                    int damage = itemData.damage;
                    Debug.Log("itemData.damage");

                    if (damage>0)
                    {
                        playerDamage += damage;
                    }
                }
            }
        }
    }

    private void GetPlayerDefence()
    {
        // Mirrors GetPlayerDamage for buttons in the Defense state, adding only positive defence
        // values.
        playerDefense = 0;

        foreach (GameObject button in playerActionButtons)
        {
            ActionButtonScript actionButton = button.GetComponent<ActionButtonScript>();
            if (actionButton != null && actionButton.currentState == ActionButtonScript.ButtonState.Defense)
            {
                ItemData itemData = FindItemDataInHierarchy(button);
                if (itemData != null)
                {
                    int defence = itemData.defence;
                    if (defence>0)
                    {
                        playerDefense += defence;
                    }
                }
            }
        }
    }

    private void GetEnemyDamage()
    {
        // Same summing as on the player side, over the enemy's buttons.
        enemyDamage = 0;

        foreach (GameObject button in enemyActionButtons)
        {
            ActionButtonScript actionButton = button.GetComponent<ActionButtonScript>();
            if (actionButton != null && actionButton.currentState == ActionButtonScript.ButtonState.Attack)
            {
                Debug.Log("finding itemData");

                ItemData itemData = FindItemDataInHierarchy(button);

                Debug.Log("data found");

                if (itemData != null)
                {
                    int damage = itemData.damage;
                    Debug.Log("itemData.damage");

                    if (damage > 0)
                    {
                        enemyDamage += damage;
                    }
                }
            }
        }
    }

    private void GetEnemyDefence()
    {
        enemyDefense = 0;

        foreach (GameObject button in enemyActionButtons)
        {
            ActionButtonScript actionButton = button.GetComponent<ActionButtonScript>();
            if (actionButton != null && actionButton.currentState == ActionButtonScript.ButtonState.Defense)
            {
                ItemData itemData = FindItemDataInHierarchy(button);
                if (itemData != null)
                {
                    int defence = itemData.defence;
                    if (defence > 0)
                    {
                        enemyDefense += defence;
                    }
                }
            }
        }
    }

    private void ChooseEnemyAttackAndDefenseButtons()
    {
        // Only buttons whose hierarchy holds an item can be chosen; if none do, the enemy neither
        // attacks nor defends this round.
        List<GameObject> buttonsWithItemData = enemyActionButtons.Where(button => FindItemDataInHierarchy(button) != null).ToList();

        if (buttonsWithItemData.Count == 0)
        {
            Debug.Log("No buttons with item data");
            return;
        }

        float totalWeight = buttonsWithItemData.Sum(button => FindItemDataInHierarchy(button).weight);
        // Random.Range with floats can return either end, so each draw lies in 0..totalWeight and
        // a button's chance follows its share of the weight.
        float randomValueAttack = UnityEngine.Random.Range(0f, totalWeight);
        float randomValueDefense = UnityEngine.Random.Range(0f, totalWeight);

        float cumulativeWeight = 0;
        GameObject selectedAttackButton = null;
        GameObject selectedDefenseButton = null;

        foreach (GameObject button in buttonsWithItemData)
        {
            ItemData itemData = FindItemDataInHierarchy(button);
            cumulativeWeight += itemData.weight;

            // The buttons are walked with a running weight. The attack draw is tested first, and
            // else-if keeps one button from taking both roles. With weights 2 and 3, attack 1.5
            // and defence 1: button 1 reaches 2 and takes attack. Button 2 reaches 5 and takes
            // defence. If both draws land on the last button, only attack is set.
            if (randomValueAttack <= cumulativeWeight && selectedAttackButton == null)
            {
                selectedAttackButton = button;
            }
            else if (randomValueDefense <= cumulativeWeight && selectedDefenseButton == null)
            {
                selectedDefenseButton = button;
            }

            if (selectedAttackButton != null && selectedDefenseButton != null)
            {
                break;
            }
        }

        if (selectedAttackButton != null)
        {
            ActionButtonScript actionButton = selectedAttackButton.GetComponent<ActionButtonScript>();
            actionButton.currentState = ActionButtonScript.ButtonState.Attack;
            actionButton.UpdateButtonVisuals();
        }

        if (selectedDefenseButton != null)
        {
            ActionButtonScript actionButton = selectedDefenseButton.GetComponent<ActionButtonScript>();
            actionButton.currentState = ActionButtonScript.ButtonState.Defense;
            actionButton.UpdateButtonVisuals();
        }
    }
    private void ResetEnemyButtonsToInactive()
    {
        // Every enemy button is set to Inactive and redrawn. This needs an ActionButtonScript on
        // each button, unlike the null-checked loops above.
        foreach (GameObject button in enemyActionButtons)
        {
            ActionButtonScript actionButton = button.GetComponent<ActionButtonScript>();
            actionButton.currentState = ActionButtonScript.ButtonState.Inactive;
            actionButton.UpdateButtonVisuals();
        }
    }
    private IEnumerator ReturnToSceneAfterDelay(string sceneName, float delay)
    {
        // Waits the given seconds, loads the scene, then hides all result panels. Only enemy
        // health is restored; the player's health carries over.
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(sceneName);
        fail1.SetActive(false);
        fail2.SetActive(false);
        victoryLevel.SetActive(false);
        victoryGame.SetActive(false);
        enemyCurrentHealth = enemyMaxHealth;
        playerHealthBar.SetValue((float)playerCurrentHealth / playerMaxHealth);
        enemyHealthBar.SetValue((float)enemyCurrentHealth / enemyMaxHealth);
        playerHealthText.text = playerCurrentHealth.ToString();
        enemyHealthText.text = enemyCurrentHealth.ToString();
    }
}
