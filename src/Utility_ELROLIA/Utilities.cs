/*
 * Exposes Utility_LCS.Utilities under the Utility_ELROLIA namespace, adding nothing.
 */
namespace Utility_ELROLIA
{
    public class Utilities : Utility_LCS.Utilities { }
}
