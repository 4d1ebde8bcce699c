/// <summary>
/// Product kind for purchases; the store buys every product as Managed.
/// </summary>
public enum SkuType
{
	Managed   = 0,
	UnManaged = 1,
}
