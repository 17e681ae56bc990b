/// <summary>
/// Container type for ResCount, which pairs a resource id with a count.
/// </summary>
public class QueuedCraftable
{
    public struct ResCount
    {
        public int resID;
        public int count;
    }
}
