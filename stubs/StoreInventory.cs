// Stand-in for the Soomla store (billing): it answers unpaid. Nothing is bought and nothing is
// granted; it records the item asked for.
namespace Soomla.Store
{
    public static class StoreInventory
    {
        public static string LastItemAsked;

        public static void BuyItem(string itemId) => LastItemAsked = itemId;
    }
}
