// Stand-in for the Tormera/Audials host's item and tagging types, which can't be had.
namespace AudialsItems
{
    public class ManagedAudialsItemState
    {
        public bool IsFailed { get; }
        public bool IsStopped { get; }
        public bool IsProcessing { get; }
    }
}

namespace MediaManager.Tagging
{
    public class TagsCollection
    {
    }
}
