/*
 * Sells six consumable coin packs through Unity IAP and keeps the coin balance on screen. Start
 * registers the product ids and begins initialization. Once the store reports it is ready, the
 * controller is kept so purchase requests can be sent. Each completed purchase adds that pack's
 * coins to the shared InGameData total, calls AppControl.UpdateInfo and plays a sound.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System;
using UnityEngine.UI;
using SmartLocalization;

public class IAPManager : MonoBehaviour, IStoreListener
{
    private IStoreController controller;
    private IExtensionProvider extensions;
	public Text main, store;
	public Text[] priceText;
	public MainMenu mm;
	public AudioManager am;
    /// <summary>
    /// These ids are what ProcessPurchase compares against to choose the coin amount, so they must
    /// match the products defined in the store.
    /// </summary>
    public string item1 = "coinpack1";
    public string item2 = "coinpack2";
    public string item3 = "coinpack3";
    public string item4 = "coinpack4";
	public string item5 = "coinpack5";
	public string item6 = "coinpack6";

    /*
     *  Start is called before the first frame update and
     *  Adds products that can be purchased
     *  Additional products should be added here.
     */
    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(),new IPurchasingModule[]{});
        builder.AddProduct(item1, ProductType.Consumable);
        builder.AddProduct(item2, ProductType.Consumable);
        builder.AddProduct(item3, ProductType.Consumable);
        builder.AddProduct(item4, ProductType.Consumable);
		builder.AddProduct(item5, ProductType.Consumable);		
		builder.AddProduct(item6, ProductType.Consumable);


        // Initialization is asynchronous; this object later receives either OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

	/// <summary>
	/// Copies the shared coin count into both labels every frame, so balance changes from purchases
	/// show up without any extra refresh call.
	/// </summary>
	void Update(){
		//Updates coins
		main.text = InGameData.coins.ToString ();
		store.text = InGameData.coins.ToString ();
	}

    /*
     *  invoked when Unity IAP initialized
     */
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Asks the Apple store extension to restore earlier transactions; the result callback does
        // nothing.
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
        });
        
        // Until this runs, controller is null, so OnPurchaseClicked can only start a purchase
        // after initialization succeeds.
        this.controller = controller;
        this.extensions = extensions;
    }

    /*
     * callback invoked when purchase is complete
     */
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Ids are matched exactly with ordinal comparison; for example, coinpack3 adds 30000
        // coins. An unknown id adds nothing, but the update, the sound and the Complete result
        // below still run.
        if(String.Equals(e.purchasedProduct.definition.id, item1, StringComparison.Ordinal))
			InGameData.coins += 2000;
        else if(String.Equals(e.purchasedProduct.definition.id, item2, StringComparison.Ordinal))
			InGameData.coins += 16000;
		else if(String.Equals(e.purchasedProduct.definition.id, item3, StringComparison.Ordinal))
			InGameData.coins += 30000;
		else if(String.Equals(e.purchasedProduct.definition.id, item4, StringComparison.Ordinal))
			InGameData.coins += 70000;
		else if(String.Equals(e.purchasedProduct.definition.id, item5, StringComparison.Ordinal))
			InGameData.coins += 100000;
		else if(String.Equals(e.purchasedProduct.definition.id, item6, StringComparison.Ordinal))
			InGameData.coins += 300000;
		
		AppControl.UpdateInfo();
		am.PlayUIEffect ("credit");
        // Complete tells Unity IAP that the purchase has been handled and is finished.
        return PurchaseProcessingResult.Complete;
    }

    /*
     * invoked when initialization failed
     */
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        
    }

    /*
     * invoked when purchase failed
     */
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        
    }
    /*
     * invoked when purchase is effected from code
     */
    public void OnPurchaseClicked(string productId)
    {
        controller.InitiatePurchase(productId);
    }
}
