/*
 * Wraps a ProductManager on the same object: Start connects to the store, and while the object is
 * enabled it observes every consumable and non-consumable product and listens to the store events.
 * BuyProduct and RestorePurchases store the caller's loading, success and failure callbacks, and
 * the store callbacks later invoke whichever set was stored last, so a new request replaces the
 * earlier one. Successful purchases are granted through InAppGranter. The restoring flag set by
 * the restore start, finish and failure events tells InAppGranter whether the grant belongs to a
 * restore.
 */
using System;
using UnityEngine;
using System.Linq;
using JalvoVio;
using JalvoVio.Internal.IAP;

public class IAPManager : Singleton<IAPManager>, IProductEvents {
	/// <summary>
	/// Invoked after each successful purchase. It starts as an empty lambda, so invoking it without
	/// subscribers does not throw.
	/// </summary>
	public static Action OnPurchased = () => { };

	private AdAdapter adAdapter;

	/// <summary>
	/// The no-op defaults let store callbacks run before any request has been made.
	/// </summary>
	private Action showLoading = () => { };
	private Action onSuccess = () => { };
	private Action onFailed = () => { };

	/// <summary>
	/// True between the restore-started event and the restore finishing or failing. It is passed to
	/// InAppGranter.GrantInapp.
	/// </summary>
	private bool restoring;

	private ProductManager productManager;

	protected override void Awakened() {
		productManager = GetComponent<ProductManager>();
	}

	private void Start() {
		Initialize();
	}

	private void OnEnable() {
		foreach (var item in productManager.m_consumable.Concat(productManager.m_nonConsumable)) {
			productManager.AddObserver(this, item.name);
		}
		productManager.m_productStoreManager.OnConnectedToStoreEvent += OnConnectedToStore;
		productManager.m_productStoreManager.OnPurchaseCancelledEvent += OnPurchaseCancelled;
		productManager.m_productStoreManager.OnPurchaseSuccessfulEvent += OnPurchaseSuccessful;
		productManager.m_productStoreManager.OnRestoreTransactionsFailedEvent += OnRestoreTransactionsFailed;
		productManager.m_productStoreManager.OnRestoreTransactionsFinishedEvent += OnRestoreTransactionsFinished;
		productManager.m_productStoreManager.OnRestoreTransactionsStartedEvent += OnRestoreTransactionStarted;
	}

	private void OnDisable() {
		// Removes exactly the observers and handlers that OnEnable added.
		foreach (var item in productManager.m_consumable.Concat(productManager.m_nonConsumable)) {
			productManager.RemoveObserver(this, item.name);
		}
		productManager.m_productStoreManager.OnConnectedToStoreEvent -= OnConnectedToStore;
		productManager.m_productStoreManager.OnPurchaseCancelledEvent -= OnPurchaseCancelled;
		productManager.m_productStoreManager.OnPurchaseSuccessfulEvent -= OnPurchaseSuccessful;
		productManager.m_productStoreManager.OnRestoreTransactionsFailedEvent -= OnRestoreTransactionsFailed;
		productManager.m_productStoreManager.OnRestoreTransactionsFinishedEvent -= OnRestoreTransactionsFinished;
		productManager.m_productStoreManager.OnRestoreTransactionsStartedEvent -= OnRestoreTransactionStarted;
	}

	public void Initialize() {
		productManager.m_productStoreManager.ConnectToStore();
	}

	public void BuyProduct(IAPProduct product, Action showLoading, Action onSuccess, Action onFailed) {
		this.showLoading = showLoading;
		this.onSuccess = onSuccess;
		this.onFailed = onFailed;

		showLoading();
		// The enum name is sent as the product identifier, and OnPurchaseSuccessful parses
		// productName back into the enum, so the two names must match.
		productManager.RequestPurchase(product.ToString(), E_Currency.Money);
	}

	public void RestorePurchases(Action showLoading, Action showSuccess, Action showFailed) {
		this.showLoading = showLoading;
		onSuccess = showSuccess;
		onFailed = showFailed;
		showLoading();
		productManager.RequestRestore();
	}

	#region callback
	void OnConnectedToStore() {
		Debug.Log("OnConnectedToStore");
	}

	void OnPurchaseCancelled(string reason) {
		onFailed();
	}

	public void OnPurchaseSuccessful(StoreTransactionInfo storeTransactionInfo) {
		Debug.Log("OnPurchaseSuccessful productIdentifier:" + storeTransactionInfo.productIdentifier);
		Debug.Log("OnPurchaseSuccessful transactionIdentifier:" + storeTransactionInfo.transactionIdentifier);
		// Enum.Parse throws ArgumentException when productName is not an IAPProduct name, and then
		// nothing after it runs.
		var product = (IAPProduct)Enum.Parse(typeof(IAPProduct), storeTransactionInfo.productName);
		InAppGranter.GrantInapp(product, restoring);
		// Only consumable products force a save.
		if(productManager.m_consumable.Any(v=>v.name.Equals(storeTransactionInfo.productName))) {
			Singleton<PrefsDataFacade>.Instance.ForceSaveAfterPause();
		}
		// The request's success callback runs before the static OnPurchased event.
		onSuccess();
		OnPurchased();
	}

	public void OnRestoreTransactionsFailed(string reason) {
		restoring = false;
		onFailed();
	}

	public void OnRestoreTransactionsFinished() {
		restoring = false;
		onSuccess();
	}

	public void OnRestoreTransactionStarted() {
		restoring = true;
	}

	/// <summary>
	/// Required by IProductEvents. It does nothing here, as does OnProductUpdated.
	/// </summary>
	public void OnLeveledMaxLevelAchieved() {}

	public void OnPurchaseFailed(ProductInfo prodInfo, E_FailReason reason) {
		onFailed();
	}

	public void OnProductUpdated(ProductInfo prodInfo, E_UpdateReason reason) { }
	#endregion
}
