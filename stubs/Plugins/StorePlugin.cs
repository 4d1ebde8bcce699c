// Stand-in for the native app-store SDK (in-app purchases and restore): the store always answers unpaid.
public class StorePlugin
{
    protected readonly string callbackObjectName;

    /// <summary>
    /// callbackObjectName is the object whose IIAPInterface methods get the answers.
    /// </summary>
    public StorePlugin(string callbackObjectName)
    {
        this.callbackObjectName = callbackObjectName;
    }

    /// <summary>
    /// Answers OnProductRequestBegin, the purchase result, then OnProductRequestEnd, each with the
    /// product id.
    /// </summary>
    public void Purchase(string productId, int skuType)
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnProductRequestBegin", productId);
        AnswerPurchase(productId);
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnProductRequestEnd", productId);
    }

    /// <summary>
    /// Answers OnProductRequestBegin, the restore result, then OnProductRequestEnd.
    /// </summary>
    public void Restore()
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnProductRequestBegin", string.Empty);
        AnswerRestore();
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnProductRequestEnd", string.Empty);
    }

    /// <summary>
    /// Unpaid: the purchase fails. A paid store answers OnPurchaseSuccess with the product id.
    /// </summary>
    protected virtual void AnswerPurchase(string productId)
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnPurchaseFailed", productId);
    }

    /// <summary>
    /// Nothing bought, so nothing to restore. A store with purchases answers OnRestoreQuerySuccess
    /// with the product ids joined by commas.
    /// </summary>
    protected virtual void AnswerRestore()
    {
        UnityPlayer.UnitySendMessage(callbackObjectName, "OnNoRestore", string.Empty);
    }
}
