/*
 * Runs a vehicle picker that shows one entry of vehicles at a time, using the same index into
 * vehicleStats for its name and unlock cost. The index is loaded from the saved selection one
 * frame after enabling, then moved by the previous and next buttons. Each move hides every
 * vehicle, shows the chosen one, refreshes the buttons and reruns the unlock check. Browsing onto
 * an unlocked vehicle saves it as the selection at once, while a locked one shows its cost objects
 * until CostUnlock finds enough coins and OnCostUnlock pays for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{

    public static CharacterSelection instance;

    public GameObject[] vehicles;
    public Button[] navButtons;

    public GameObject[] costGos;
    public PlayerVehicles[] vehicleStats;
    public Text nameText;
    public Text costText;

    public Animator animator;
    public GameObject navText;

    int index;

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        StartCoroutine(InitCo());
    }

    IEnumerator InitCo()
    {
        // Waits one frame before reading SaveManager state.
        yield return null;
        index = SaveManager.Instance.state.characterSelected;
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }
        vehicles[index].SetActive(true);
        CheckNavButton();
        CharacterUnlockCheck();
    }

    public void OnClickPrev()
    {
        index--;
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }
        vehicles[index].SetActive(true);
        animator.SetTrigger("Spawn");
        CheckNavButton();
        CharacterUnlockCheck();
        AudioManager.instance.PlayButtonClickSound();
    }
    public void OnClickNext()
    {
        index++;
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }
        vehicles[index].SetActive(true);
        animator.SetTrigger("Spawn");
        CheckNavButton();
        CharacterUnlockCheck();
        AudioManager.instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Steps of one stay in range because the button that would move past either end is made
    /// non-interactable here; navText is shown only at the first vehicle.
    /// </summary>
    void CheckNavButton()
    {
        navButtons[0].interactable = true;
        navButtons[1].interactable = true;
        if (index == 0)
        {
            navButtons[0].interactable = false;
            navText.SetActive(true);
        }
        else
        {
            navText.SetActive(false);
        }
        if (index == vehicles.Length - 1)
        {
            navButtons[1].interactable = false;
        }
    }

    /// <summary>
    /// Runs after each index change in this class and after a purchase. characterSelected is
    /// written only in the unlocked branch, so a locked vehicle can be on screen while the saved
    /// selection keeps the last unlocked one.
    /// </summary>
    public void CharacterUnlockCheck()
    {
        nameText.text = vehicleStats[index].playerVehicleStats.vehicleName;
        costText.text = vehicleStats[index].playerVehicleStats.unlockCost.ToString();
        if (SaveManager.Instance.IsCharacterUnlocked(index))
        {
            for (int i = 0; i < costGos.Length; i++)
            {
                costGos[i].SetActive(false);
            }
            SaveManager.Instance.state.characterSelected = index;
            SaveManager.Instance.UpdateState();
        }
        else
        {
            for (int i = 0; i < costGos.Length; i++)
            {
                costGos[i].SetActive(true);
            }
        }
    }

    public void CostUnlock()
    {
        if (SaveManager.Instance.state.coins >= vehicleStats[index].playerVehicleStats.unlockCost)
        {
            AudioManager.instance.PlayCoolSound();
            OnCostUnlock();
        }
        else
        {
            AudioManager.instance.PlayButtonClickSound();
            PopupManager.instance.ShowCoinsPopup();
        }
    }
    /// <summary>
    /// CharacterUnlockCheck runs after the unlock and coin deduction are saved, so it reads the
    /// updated state when deciding whether to hide the cost objects and store the selection.
    /// </summary>
    public void OnCostUnlock()
    {
        SaveManager.Instance.UnlockCharacter(index);
        SaveManager.Instance.state.totalCharactersUnlocked++;
        SaveManager.Instance.state.coins -= vehicleStats[index].playerVehicleStats.unlockCost;
        SaveManager.Instance.UpdateState();
        MenuManager.instance.SetValues();
        CharacterUnlockCheck();

        Analytics.instance.UpdateEvent("UnlockChar");
    }
}
