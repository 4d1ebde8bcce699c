/// <summary>
/// Notified before a store product view shows and after it is dismissed.
/// </summary>
public interface IRateToolInterface
{
    void willShowStoreProductViewController(string message);
    void dismissedStoreProductViewController(string message);
}
