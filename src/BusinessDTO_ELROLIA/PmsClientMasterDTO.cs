/*
 * The sponsor master fields of BusinessDTO_LCS, unchanged, under the client name.
 */
namespace BusinessDTO_ELROLIA
{
    public class PmsClientMasterDTO : BusinessDTO_LCS.PmsSponserMasterDTO { }
}
