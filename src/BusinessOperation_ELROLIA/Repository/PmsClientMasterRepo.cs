namespace BusinessOperation_ELROLIA.Repository
{
    /// <summary>
    /// Clients are saved and read through the LCS sponsor repository unchanged.
    /// </summary>
    public class PmsClientMasterRepo : BusinessOperation_LCS.Repository.PmsSponserMasterRepo { }
}
