/// <summary>
/// Declares an MMAScreen subclass that adds no members of its own.
/// </summary>
public class Shop_PurchaseScreen : MMAScreen
{
}
