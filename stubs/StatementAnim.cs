// Stand-in for the StatementAnim animation package: only named in a using directive of NoteBroadManager.
namespace StatementAnim
{
    // A namespace needs one type to be seen from another assembly.
    internal static class Placeholder
    {
    }
}
