/*
 * The saved form of an inventory stack: a resource id and quantity, both set by the constructor.
 */
namespace SaveState
{
    public class InventorySaveInfo
    {
        public struct ResourceStackSaveInfo
        {
            public int resId;
            public int quantity;

            public ResourceStackSaveInfo(int resId, int quantity)
            {
                this.resId = resId;
                this.quantity = quantity;
            }
        }
    }
}
