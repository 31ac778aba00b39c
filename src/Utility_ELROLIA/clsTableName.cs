/*
 * Exposes Utility_LCS.clsTableName's constants under Utility_ELROLIA, adding nothing.
 */
namespace Utility_ELROLIA
{
    public class clsTableName : Utility_LCS.clsTableName { }
}
