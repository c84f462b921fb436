/*
 * Sells coin packs and the premium and no-ads unlocks through Unity IAP. Start initializes the
 * store once, and OnInitialized then keeps the controller and fills the price labels. Buy methods
 * log a Firebase button event and start a purchase. ProcessPurchase credits the product through
 * GameManager, saves settings and updates the no-ads button. RestorePurchases is handled only on
 * Apple platforms.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class IAPManager : MonoBehaviour, IStoreListener {

	public Text coins_300_price;
	public Text coins_900_price;
	public Text coins_1500_price;
	public Text premium_price;

	/// <summary>
	/// Static, so the store connection outlives this component and later instances skip
	/// initialization.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	private GameManager gManager;

	public static string PRODUCT_NO_ADS = "com.elvofen.basket3d.adsfree";
	public static string PRODUCT_300_GOLD = "com.elvofen.basket3d.coins300";
	public static string PRODUCT_900_GOLD = "com.elvofen.basket3d.coins900";
	public static string PRODUCT_1500_GOLD = "com.elvofen.basket3d.coins1500";
	public static string PRODUCT_PREMIUM = "com.elvofen.basket3d.premium";
	
	void Start()
	{
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
		gManager = GameManager.instance;
	}
	
	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}
		
		// Registers three consumable coin packs, which can be bought repeatedly, and two one-time
		// unlocks.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(PRODUCT_300_GOLD, ProductType.Consumable);
		builder.AddProduct(PRODUCT_900_GOLD, ProductType.Consumable);
		builder.AddProduct(PRODUCT_1500_GOLD, ProductType.Consumable);
		builder.AddProduct(PRODUCT_PREMIUM, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);

		// Initialization finishes asynchronously with a call to OnInitialized or
		// OnInitializeFailed; until then, purchases are not started.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void Buy300Gold()
	{
		gManager.GetFirebase().LogFirebaseEvent("PRODUCT_300_GOLD_BUTTON");
		BuyProductID(PRODUCT_300_GOLD);
	}

	public void Buy900Gold()
	{
		gManager.GetFirebase().LogFirebaseEvent("PRODUCT_900_GOLD_BUTTON");
		BuyProductID(PRODUCT_900_GOLD);
	}
	
	public void Buy1500Gold()
	{
		gManager.GetFirebase().LogFirebaseEvent("PRODUCT_1500_GOLD_BUTTON");
		BuyProductID(PRODUCT_1500_GOLD);
	}
	
	public void BuyPremium()
	{
		gManager.GetFirebase().LogFirebaseEvent("PRODUCT_PREMIUM_BUTTON");		
		BuyProductID(PRODUCT_PREMIUM);
	}

	public void BuyNoAds()
	{
		// The no-ads purchase is ignored once gameQuit is set.
		if (!gManager.gameQuit)
		{
			gManager.GetFirebase().LogFirebaseEvent("PRODUCT_NO_ADS_BUTTON");			
			BuyProductID(PRODUCT_NO_ADS);
		}
	}
	
	private void BuyProductID(string productId)
	{
		// When the store is not yet initialized, or the product is unknown or unavailable, the
		// request is dropped silently.
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
		}
	}

	public void RestorePurchases()
	{
		if (!GameManager.instance.gameQuit)
		{
			if (!IsInitialized())
			{
				return;
			}

			// Restoring is attempted only on iOS and macOS; on other platforms this does nothing.
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
			    Application.platform == RuntimePlatform.OSXPlayer)
			{
				IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

				apple.RestoreTransactions(result => { });
			}
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		
		// Fills the price labels with the store's localized strings; the no-ads product has no
		// label here.
		coins_300_price.text = m_StoreController.products.WithID(PRODUCT_300_GOLD).metadata.localizedPriceString;
		coins_900_price.text = m_StoreController.products.WithID(PRODUCT_900_GOLD).metadata.localizedPriceString;
		coins_1500_price.text = m_StoreController.products.WithID(PRODUCT_1500_GOLD).metadata.localizedPriceString;
		premium_price.text = m_StoreController.products.WithID(PRODUCT_PREMIUM).metadata.localizedPriceString;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ids are compared ordinally. Coin packs add their amount and save on every callback.
		if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_300_GOLD, StringComparison.Ordinal))
		{
			gManager.coins += 300; 
			gManager.SaveSettings();
			gManager.GetFirebase().LogFirebaseEvent("300_GOLD_BOUGHT");
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_900_GOLD, StringComparison.Ordinal))
		{
			gManager.coins += 900; 
			gManager.SaveSettings();
			gManager.GetFirebase().LogFirebaseEvent("900_GOLD_BOUGHT");	
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1500_GOLD, StringComparison.Ordinal))
		{
			gManager.coins += 1500; 
			gManager.SaveSettings();
			gManager.GetFirebase().LogFirebaseEvent("1500_GOLD_BOUGHT");	
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_PREMIUM, StringComparison.Ordinal))
		{
			// The PREMIUM check keeps a repeat delivery from adding the 3000 coins twice. Premium
			// also sets NO_ADS and disables the no-ads button in the same way as the no-ads
			// product.
			if (gManager.PREMIUM == 0)
			{
				gManager.coins += 3000;				
				gManager.NO_ADS = 1;
				gManager.PREMIUM = 1;
				gManager.SaveSettings();
				gManager.GetUIManager().buttonNoAds.transition = Selectable.Transition.None;
				gManager.GetUIManager().buttonNoAds.interactable = false;
				gManager.GetUIManager().buttonNoAds.image.sprite = Resources.Load<Sprite>("Sprites/adsFree");
				gManager.GetFirebase().LogFirebaseEvent("PREMIUM_BOUGHT");
				gManager.GetUIManager().premiumButton.gameObject.SetActive(false);
			}
		}
		else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
		{
			if (gManager.NO_ADS == 0)
			{
				gManager.NO_ADS = 1;
				gManager.SaveSettings();
				gManager.GetUIManager().buttonNoAds.transition = Selectable.Transition.None;
				gManager.GetUIManager().buttonNoAds.interactable = false;
				gManager.GetUIManager().buttonNoAds.image.sprite = Resources.Load<Sprite>("Sprites/adsFree");
				gManager.GetFirebase().LogFirebaseEvent("NO_ADS_BOUGHT");
			}
		}
		// Complete tells Unity IAP the purchase is finished, including for ids that match no
		// branch.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
	}
}
