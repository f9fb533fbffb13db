/*
 * Interface whose implementers receive the SKU string of each successful purchase callback.
 */
namespace TorlaRa
{
	public interface IinAppPurchaseEvents
	{
		void PurchaseSuccessful(string SKU);
	}
}
