/*
 * Adds nothing to the LCS data access; it lets this namespace call the inherited static members by
 * the short name DataAccess.
 */
namespace BusinessOperation_ELROLIA
{
    public class DataAccess : BusinessOperation_LCS.DataAccess { }
}
