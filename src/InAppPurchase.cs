using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener that registers the store products, starts purchases and grants rewards when
/// the store reports them. Store callbacks may arrive while the player is in any screen.
/// </summary>
public class InAppPurchase : MonoBehaviour, IStoreListener
{
    //sku or product id of iap item
    public static string kProductIDConsumable = "consumable";

    //new in-app product
    public static string IDBuy1KGold = "com.zallavel.spaceforce.alienwar.1kg";
    /// <summary>
    /// These ids must match the store's product ids exactly, because ProcessPurchase compares them
    /// ordinally. Each gold id is tied to an amount in both BuyCoin and ProcessPurchase, so change
    /// all three places together.
    /// </summary>
    public static string IDBuy2KGold = "com.zallavel.spaceforce.alienwar.2kg";
    public static string IDBuy7KGold = "com.zallavel.spaceforce.alienwar.7kg";
    public static string IDBuy10KGold = "com.zallavel.spaceforce.alienwar.10kg";
    public static string IDBuy20KGold = "com.zallavel.spaceforce.alienwar.20kg";
    public static string IDBuy30KGold = "com.zallavel.spaceforce.alienwar.30kg";
    public static string IDRevive = "com.zallavel.spaceforce.alienwar.revive";
    public static string IDBuyShip1 = "com.zallavel.spaceforce.alienwar.spaceship.t30";
    public static string IDBuyShip2 = "com.zallavel.spaceforce.alienwar.spaceship.s50";

    private static string kProductNameAppleSubscription = "com.zallavel.spaceforce.alienwar";
    private static string kProductNameGooglePlaySubscription = "com.zallavel.spaceforce.alienwar";


    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private void Awake()
    {

    }

    void Start()
    {
        // Begin to configure our connection to Purchasing
        if (m_StoreController == null)
        {
            // Start only initializes while no controller is held. InitializePurchasing also
            // returns early once both references are set.
            InitializePurchasing();
        }
    }

    public Text totalGoldtxt;
    [SerializeField]
    private ShopManager _shopitem;
    [SerializeField]
    private ShipManager _shipmanager;
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(IDBuy1KGold, ProductType.Consumable);
        builder.AddProduct(IDBuy2KGold, ProductType.Consumable);
        builder.AddProduct(IDBuy7KGold, ProductType.Consumable);
        builder.AddProduct(IDBuy10KGold, ProductType.Consumable);
        builder.AddProduct(IDBuy20KGold, ProductType.Consumable);
        builder.AddProduct(IDBuy30KGold, ProductType.Consumable);
        builder.AddProduct(IDRevive, ProductType.Consumable);
        builder.AddProduct(IDBuyShip1, ProductType.Consumable);
        builder.AddProduct(IDBuyShip2, ProductType.Consumable);
        // Initialization is asynchronous. Until OnInitialized stores the references, BuyProductID
        // does nothing.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    /// <summary>
    /// Only these exact amounts start a purchase; any other value does nothing. The amount granted
    /// later comes from ProcessPurchase, not from this argument.
    /// </summary>
    public void BuyCoin(int amountcoin)
    {
        if (amountcoin == 1000)
        {
            BuyProductID(IDBuy1KGold);
        }
        else if (amountcoin == 2000)
        {
            BuyProductID(IDBuy2KGold);
        }
        else if (amountcoin == 7000)
        {
            BuyProductID(IDBuy7KGold);
        }
        else if (amountcoin == 10000)
        {
            BuyProductID(IDBuy10KGold);
        }
        else if (amountcoin == 20000)
        {
            BuyProductID(IDBuy20KGold);
        }
        else if (amountcoin == 30000)
        {
            BuyProductID(IDBuy30KGold);
        }
    }

    public void BuyNonConsumable()
    {
    }


    public void BuySubscription()
    {
    }


    /// <summary>
    /// This returns without any callback when purchasing is not initialized, the id is not in the
    /// catalogue, or the product is not available. Callers get no signal in those cases.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);



            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);

            }
        }
    }

    public void RestorePurchases()
    {
        
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        
    }


    /// <summary>
    /// Rewards are granted before Complete is returned, so the store will not deliver this purchase
    /// again. An id matching none of the branches grants nothing but is still reported Complete.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, IDBuy1KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(1000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuy2KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(2000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuy7KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(7000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuy10KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(10000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuy20KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(20000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuy30KGold, System.StringComparison.Ordinal))
        {
            BuyComplete(30000);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDRevive, System.StringComparison.Ordinal))
        {
            ReviveComplete();
            FireBaseLogEvent.LogEventNoParameter("Revive");
        }

        else if (string.Equals(args.purchasedProduct.definition.id, IDBuyShip1, System.StringComparison.Ordinal))
        {
            // Both ship products make the same UnlockCurrentShip call. The product id only chooses
            // the event name that gets logged.
            _shipmanager.UnlockCurrentShip();
            FireBaseLogEvent.LogEventStringParameter("BuyShip1", "Using", "IAP");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IDBuyShip2, System.StringComparison.Ordinal))
        {
            _shipmanager.UnlockCurrentShip();
            FireBaseLogEvent.LogEventStringParameter("BuyShip2", "Using", "IAP");
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
    /// <summary>
    /// Gold is added to the shared COIN total and written to PlayerPrefs at once, so a restart
    /// keeps it. For example, 500 coins plus a 2000 pack stores 2500 under Tags.prefs_total_coin.
    /// </summary>
    private void BuyComplete(int totalGold)
    {
        ManagerGame.COIN = ManagerGame.COIN + totalGold;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        if (totalGoldtxt != null)
        {
            DefineFunctions.SetTextFormat(ManagerGame.COIN, totalGoldtxt);
        }

        // The Unity object check is also false for a destroyed ShopManager, so the refresh is
        // skipped when the shop is not present.
        if (_shopitem)
        {
            _shopitem.ReloadUiItem();
        }
        FireBaseLogEvent.LogEventFloatParameter("BuyGoldIAP", "totalGold", totalGold);

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    //tiem sinh mang
    public Player m_player;
    public ReviveController m_revive;
    /// <summary>
    /// Both references are used without null checks, so they must be assigned in every scene where
    /// a revive can be bought.
    /// </summary>
    private void ReviveComplete()
    {
        m_player.ResumeGame();
        m_revive.ResumeGame();
    }

    public void ReviveClick()
    {
        BuyProductID(IDRevive);
    }
    public void BuyShipIAP() {
        // Only selected ships 1 and 2 have products; any other value starts no purchase.
        if(ShipManager.SelectedShip==1)
            BuyProductID(IDBuyShip1);
        else if(ShipManager.SelectedShip==2)
            BuyProductID(IDBuyShip2);
    }
}
