// Stand-in for Jalrinix.FailureModeManagement (the maker's failure-mode module), written from its callers in src/.
namespace Jalrinix.FailureModeManagement.FailureModes
{
    // The callers only store and pass this type; none reads its members.
    public enum FailureReasonType
    {
    }
}
