/*
 * Outer label detail lookup: it hands the request to the inherited dispense repository's barcode
 * print detail query.
 */
using BusinessDTO_ELROLIA;
using System.Data;

namespace BusinessOperation_ELROLIA.Repository
{
    public class ImpOuterLabelMasterRepo : BusinessOperation_LCS.Repository.PmsProductDispenseMasterRepo
    {
        public DataTable ImpOuterLabelDetail(IMPOuterLabel objIMPOuterLabel)
        {
            return GetDetailForBarcodePrintRepo(objIMPOuterLabel);
        }
    }
}
