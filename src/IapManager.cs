/*
 * Drives the coin-shop panel. Opening it starts store setup through Purchaser if needed, and the
 * product labels are filled once Purchaser reports back. One popup, with its text and OK button,
 * shows two messages: "contacting", which closes by itself, and "unable to connect", which the
 * user dismisses. WaitForTimeOut switches from the first message to the second if the store is
 * still not ready 2 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.UI;
 
public class IapManager : MonoBehaviour
{
    public static IapManager instance;

    public GameObject panel;

    public GameObject popup;
    public GameObject popupOkBtn;
    public Text popupText;
    
    [Header("Products")]
    public Text pack1CoinsText;
    public Text pack2CoinsText;
    public Text pack3CoinsText;
    public Text pack4CoinsText;
    public Text pack1PriceText;
    public Text pack2PriceText;
    public Text pack3PriceText;
    public Text pack4PriceText;
    public Text noadsPriceText;

    public GameObject restoreGo;

    #region Awake Start
    
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        panel.SetActive(false);
    }

    #endregion

    #region Open/Close Panel
    
    public void OnOpen()
    {
        // Runs before InitIAP because InitIAP may show the contacting popup, and hiding the popup
        // afterwards would clear it.
        popup.SetActive(false);
        
        if(!Purchaser.instance.IsInitialized())
        {
            Purchaser.instance.InitIAP();
        }
		panel.SetActive(true);
        
        restoreGo.SetActive(false);
        
        // The banner ad stays hidden while the shop is open.
        AdManager.instance.HideBannerAd();
    }

    public void OnClose()
    {
        PopupManager.instance.ClosePopUp();
        panel.SetActive(false);

        AudioManager.instance.PlayButtonClickSound();
    }
    #endregion Open/Close Panel
    
    #region Init IAP
    
    // Initialized
    public void OnInitIAP(string pack1Coins, string pack2Coins, string pack3Coins, string pack4Coins,
                                string pack1Price, string pack2Price, string pack3Price, string pack4Price,
                                string noadsPrice)
    {
        // Purchaser passes these already trimmed: the coin amounts are cut from the start of each
        // product description, and the prices are localized strings.
        pack1CoinsText.text = pack1Coins;
        pack2CoinsText.text = pack2Coins;
        pack3CoinsText.text = pack3Coins;
        pack4CoinsText.text = pack4Coins;
        
        pack1PriceText.text = pack1Price;
        pack2PriceText.text = pack2Price;
        pack3PriceText.text = pack3Price;
        pack4PriceText.text = pack4Price;
        
        noadsPriceText.text = noadsPrice;
        
        // Store data has arrived, so the contacting message is taken down.
        CloseContactingPopup();
    }
    
#endregion Init IAP
    
    #region Contacting popup
    
    // Contacting popup
    public void ShowContactingPopup()
    {        
        popup.SetActive(true);
        popupText.text = LocalizationManager.contactingGooglePlay;
        popupOkBtn.SetActive(false);

        StartCoroutine(WaitForTimeOut());
    }

    IEnumerator WaitForTimeOut()
	{
		// A realtime wait, so a zero timeScale does not stall the timeout.
		yield return new WaitForSecondsRealtime(2.0f);

		// This is checked only once. If the store initializes later, OnInitIAP still fills the
		// labels.
		if(!Purchaser.instance.IsInitialized())
		{
			ShowUnableToConnectPopup();			
		}
	}

    public void CloseContactingPopup()
    {
        popup.SetActive(false);
    }
    #endregion Contacting popup
    
    #region Unable popup
    
    // Bad connection popup
    public void ShowUnableToConnectPopup()
    {
    	// If the player has closed the shop in the meantime, no popup appears.
    	if(!panel.activeInHierarchy)
    	{
    		return;
    	}

        popup.SetActive(true);
        popupText.text = LocalizationManager.unableToConnect;
        // Unlike the contacting message, this one needs an OK button to be dismissed.
        popupOkBtn.SetActive(true);
    }

    #endregion Unable popup
}
