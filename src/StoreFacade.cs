/*
 * Puts in-app purchasing behind one component and three public events. Start chooses a market by
 * platform. iOS is marked AppStore with empty setup. On Android, a Java class check decides
 * between the Hami plugin and Android billing through the IAB plugin. Other platforms stay None.
 * PurchaseProduct routes each request by the current market, and plugin callbacks are turned into
 * PurchaseSucceededEvent, PurchaseCanceledEvent or PurchaseFailedEvent. OnDisable closes the
 * active market and resets the state to None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class StoreFacade : MonoBehaviour
{
    public enum Market {None, AppStore, AndroidMarket, Hami};

    public delegate void PurchaseSucceededDelegate(string productId, string receipt, int quantity);
    public event PurchaseSucceededDelegate PurchaseSucceededEvent;  

    public delegate void PurchaseCanceledDelegate(string error);
    public event PurchaseCanceledDelegate PurchaseCanceledEvent; 

    public delegate void PurchaseFailedDelegate(string error);
    public event PurchaseFailedDelegate PurchaseFailedEvent;

    /// <summary>
    /// Current market. Purchase and restore requests act only on this value, so while it is None
    /// they are dropped without notice.
    /// </summary>
    Market FCurMarket = Market.None;
    
    ///-------------------------------------------
    private GameObject FiOSManagerObj = null;
    private GameObject FiOSListenerObj = null;
    
    private GameObject FAndroidManagerObj = null;
    private GameObject FAndroidListenerObj = null;
    /// <summary>
    /// Must be non-empty on Android billing, or InitAndoridMarket throws and Init's catch resets
    /// the state to None.
    /// </summary>
    public string AndroidPublcKey;
    
	private GameObject FHamiManagerObj = null;
	/// <summary>
	/// PurchaseProduct requires this to be non-null before it calls the Hami plugin.
	/// </summary>
	private HamiAppsManager FHamiManager = null;
	
    private void Start()
    {
        Init();
        DontDestroyOnLoad(this);
    }//function
    private void Update()
    {
    }
    
    private void OnDisable()
    {
        // Unity also calls OnDisable when the object is destroyed, so Close runs then too.
        Close();
    }//function
    private void OnDestroy()
    {
    }

    private void Init(){
        Debug.Log("Init");
        // Any exception during market setup, such as a missing public key, is caught here and
        // leaves the market None.
        try{
            switch (Application.platform){
                case RuntimePlatform.IPhonePlayer:
                    FCurMarket = Market.AppStore;
                    InitAppStore();
                    break;
                case RuntimePlatform.Android:
                    // Hami is chosen only when the Java check returns true; any failure in that
                    // check falls back to Android billing.
                    bool bHami = CheckIsHami();
					Debug.Log("isHami = " + bHami);
                    if(!bHami)
                    {
                        FCurMarket = Market.AndroidMarket;
                        InitAndoridMarket();
                    } else
                    {
                        InitHami();
                    }
                    break;
                default:
                    FCurMarket = Market.None;
                    break;
            }
            
            if(FCurMarket == Market.None)
                return;
        }catch{
            ClearResource();
        }
    }//function
    
    public Market CurMarket{
        get {return FCurMarket;} 
    }
    
    private void Close(){
        Debug.Log("Close()");
        if(FCurMarket == Market.AppStore)
        {
            CloseAppStore();
        }
        else if(FCurMarket == Market.AndroidMarket)
        {
            CloseAndroidMarket();
        }

        ClearResource();
    }//function
    
    private void InitAppStore()
    {
      
    }//function
    private void CloseAppStore()
    {

    }
    private void InitAndoridMarket()
    {
		Debug.Log("Start Init");
        // Init sets AndroidMarket just before calling, so this check passes on that path.
        if(FCurMarket != Market.AndroidMarket)
            throw new ApplicationException("Worng Market state.");
        
        if(string.IsNullOrEmpty(AndroidPublcKey))
            throw new ApplicationException("Need valid public key.");

        //Create Manager Object.
        FAndroidManagerObj = new GameObject("IABAndroidManager");
        FAndroidManagerObj.AddComponent<IABAndroidManager>();
        
        FAndroidListenerObj = new GameObject("IABAndroidEventListener");
        FAndroidListenerObj.AddComponent<IABAndroidEventListener>();
        
        //建立EventHandler;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
        IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
        
        IABAndroid.init(AndroidPublcKey);
        IABAndroid.startCheckBillingAvailableRequest();
		
		// The market stays None until billingSupportedEvent confirms support, and purchases
		// requested before then are ignored; InitAndroidMarketComplete then sets AndroidMarket.
		FCurMarket = Market.None;
    }
    private void InitAndroidMarketComplete()
    {
        FCurMarket = Market.AndroidMarket;
		Debug.Log("Initiail complete");
    }
    private void CloseAndroidMarket()
    {
        // Handlers are removed only after support was confirmed, since the market is None while
        // the check is pending or after it failed.
        if(FCurMarket != Market.AndroidMarket)
            return;
        //移除事件。
        IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
        IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
        IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
        IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;
        IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
        

        IABAndroid.stopBillingService();
    }

	private void InitHami()
	{

		try
		{
			FHamiManagerObj = new GameObject("HamiAppsManager");
			FHamiManager = FHamiManagerObj.AddComponent<HamiAppsManager>();
        	// These are static plugin events. The market becomes Hami only after the manager is
        	// created and all three handlers are attached.
        	HamiAppsManager.OnPurchaseComplete += OnPurchaseComplete;
			HamiAppsManager.OnRestoreProductComplete += OnRestoreProductComplete;
			HamiAppsManager.OnGetproductsComplete += OnGetproductsComplete;
			FCurMarket = Market.Hami;
		} catch (Exception e)
		{
			// On failure the market keeps its previous value, None when called from Init.
			Debug.Log("InitHami failed. : " + e.Message);
		}
	
	}

	private void CloseHami()
	{
	}
	private bool CheckIsHami()
	{
		bool bfind = false;
		try
		{
			// The class and static method are looked up by name. If either is missing, the
			// exception is caught and false is returned.
			using (AndroidJavaClass cls = new AndroidJavaClass("com.lorletix.hamiconnect.HamitoolServicActivity"))
			{
				bfind = cls.CallStatic<bool>("isInitializedByAndroid");
			} // Dispose of cls
		} catch
		{
			Debug.Log("Check Hami activity failed.");
		}
		return bfind;
	}

    /// <summary>
    /// Drops the iOS and Android object references and resets the market; FHamiManagerObj and
    /// FHamiManager are left as they are.
    /// </summary>
    private void ClearResource(){
        FiOSManagerObj = null;
        FiOSListenerObj = null;
        FAndroidManagerObj = null;
        FAndroidListenerObj = null;
        FCurMarket = Market.None;
    }
    //------------------------Callback----------------
    private void purchaseSuccessful( string productIdentifier, string receipt, int quantity )
    {
        Debug.Log("purchased product: " + productIdentifier + ", quantity: " + quantity);
        // Checks for subscribers, since raising an event with none attached would throw.
        if(PurchaseSucceededEvent!=null)
        {
            PurchaseSucceededEvent(productIdentifier, receipt, quantity);
        }
    }    
    
    private void purchaseCancelled( string error )
    {
        Debug.Log("purchase cancelled with error: " + error);
        if(PurchaseCanceledEvent!=null)
        {
            PurchaseCanceledEvent(error);
        }
    }
    
    private void purchaseFailed( string error )
    {
        Debug.Log("purchase failed with error: " + error);
        if(PurchaseFailedEvent!=null)
        {
            PurchaseFailedEvent(error);
        }
    }
    
    private void restoreTransactionsFinished()
    {
        Debug.Log("restoreTransactionsFinished");
    }                
    
    private void restoreTransactionsFailed( string error )
    {
        Debug.Log("restoreTransactionsFailed: " + error);
    }

	/// <summary>
	/// Second step of the Android setup. Support switches the market to AndroidMarket, and no
	/// support clears the references and leaves None.
	/// </summary>
	private void billingSupportedEvent(bool isSupported)
	{
		Debug.Log("billingSupportedEvent: " + isSupported);
        if(isSupported)
        {
            InitAndroidMarketComplete();
        }
        else
            ClearResource();
    }
    private void purchaseSucceededEvent(string productId)
	{
		Debug.Log("purchaseSucceededEvent: " + productId);
        if(PurchaseSucceededEvent!=null)
        {
            // This callback gives only a product ID, so the receipt is empty and the quantity is
            // fixed at 1.
            PurchaseSucceededEvent(productId, string.Empty, 1);
        }
    }
	private void purchaseCancelledEvent(string productId)
	{
		Debug.Log("purchaseCancelledEvent: " + productId);
        if(PurchaseCanceledEvent!=null)
        {
            // The product ID is passed on as the event's error string.
            PurchaseCanceledEvent(productId);
        }
    }
	private void purchaseFailedEvent(string productId)
	{
		Debug.Log("purchaseFailedEvent: " + productId);
        if(PurchaseFailedEvent!=null)
        {
            PurchaseFailedEvent(productId);
        }
    }
	private void purchaseRefundedEvent(string productId)
    {
		Debug.Log("purchaseRefundedEvent: " + productId);
    }
	private void transactionsRestoredEvent()
	{
		Debug.Log("transactionsRestoredEvent");
	}
	private void transactionRestoreFailedEvent( string error )
	{
		Debug.Log("transactionRestoreFailedEvent: " + error);
	}

	private void OnPurchaseComplete(List<Transaction> transactions)
	{
		Debug.Log("Hami purchase succeeded.");
		// A null or empty list returns without raising any event.
		if(transactions==null || transactions.Count==0)
		{
			Debug.Log("No transations");
			return;
		}
		// Only the last transaction is reported; earlier ones in the same list raise no event.
		Transaction tr = transactions.Last();
		Debug.Log("id=" + tr.mProductIdentifier + ", receipt=" + tr.mReceipt);
		if(PurchaseSucceededEvent!=null)
		{
			PurchaseSucceededEvent(tr.mProductIdentifier, tr.mReceipt, tr.mQuantity);
		}
	}

	private void OnRestoreProductComplete(List<Transaction> transactions)
	{
	
	}

	private void OnGetproductsComplete(List<Product> products)
	{
		Debug.Log("Get product complete.");
		if(products==null || products.Count==0)
		{
			Debug.Log("No products");
			return;
		}
		Product pdt = products.Last();
	}

	
	public void PurchaseProduct( string productIdentifier )
	{
		Debug.Log("Got request, id=" + productIdentifier);
		// The one-argument overload buys a quantity of 1.
		PurchaseProduct( productIdentifier, 1 );
	}    
	
	public void PurchaseProduct( string productIdentifier, int quantity )
	{
		if(FCurMarket == Market.AppStore)
		{
		}
		else if(FCurMarket == Market.AndroidMarket)
		{
			// Android billing takes no quantity, so one item is bought per call whatever quantity
			// is passed.
			IABAndroid.purchaseProduct(productIdentifier);
		}
		else if(FCurMarket == Market.Hami && FHamiManager != null)
		{
			// Only the Hami path passes the quantity through.
			HamiAppsManager.SetPurchase(productIdentifier, quantity);
		}
	}

	public void RestoreCompletedTransactions()
	{
		if(FCurMarket == Market.AppStore)
		{
		}
		else if(FCurMarket == Market.AndroidMarket)
		{
			IABAndroid.restoreTransactions();
		}
	}
	/// <summary>
	/// Returns an empty array for every market.
	/// </summary>
	public ProductIDAndQuantity[] GetSavedTransactions()
	{
		List<ProductIDAndQuantity> pas = new List<ProductIDAndQuantity>();
		if(FCurMarket == Market.AppStore)
		{
			return pas.ToArray();
		}
		else if(FCurMarket == Market.AndroidMarket)
		{
			return pas.ToArray();
		}
		else if(FCurMarket == Market.Hami)
		{
			return pas.ToArray();
		}
		return pas.ToArray();
	}
}//class

/// <summary>
/// Read-only pair of product ID and quantity. The default value has a null ID and a quantity of 0.
/// </summary>
public struct ProductIDAndQuantity
{
    string FProductID;
    int FQuantity;
    public ProductIDAndQuantity( string pID, int q )
    {
        FProductID = pID;
        FQuantity = q;
    }
    public string ProductID { get { return FProductID; } }
    public int Quantity { get { return FQuantity; } }
}
