/*
 * Reuses the dispense request fields for the outer label barcode lookup in
 * ImpOuterLabelMasterRepo.
 */
namespace BusinessDTO_ELROLIA
{
    public class IMPOuterLabel : BusinessDTO_LCS.PmsProductDispenseDTO { }
}
