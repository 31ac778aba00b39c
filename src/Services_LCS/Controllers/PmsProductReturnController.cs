/*
 * Records QA decisions on product returns through a PmsProductReturnMasterRepo. Approval and
 * rejection both re-check the modifying user's password and call the same repository method,
 * differing in the mode and the QA flag they set.
 */
using BusinessDTO_LCS;
using BusinessOperation_LCS.Repository;
using System.Web.Http;
using Utility_LCS;

namespace Services_LCS.Controllers
{
    public class PmsProductReturnController : ApiController
    {
        private PmsProductReturnMasterRepo _PmsProductReturnMasterRepo;

        public PmsProductReturnController()
        {
            _PmsProductReturnMasterRepo = new PmsProductReturnMasterRepo();

        }

        /// <summary>
        /// Marks the return as QA-reviewed with mode Add and saves only when the encrypted Password
        /// equals the stored login password for iModifyBy; otherwise "error" is returned.
        /// </summary>
        public string InsertPmsProductReturnDtlQA([FromBody] ProductReceiptSelectioNData ProductReceiptSelectioNData)
        {

            string sessionpass = new PmsLoginMstRepo().GetLoginPass(ProductReceiptSelectioNData.iModifyBy);
            string encrypt_string = Utilities.EncryptPassword(ProductReceiptSelectioNData.Password);
            // cIsQAReview and DataopMode are set before the password check, so they are set even
            // when the save is refused.
            ProductReceiptSelectioNData.cIsQAReview = "Y";

            ProductReceiptSelectioNData.DataopMode = System.Convert.ToInt32(Utilities.DataObjOpenSaveModeEnum.Add);
            if (sessionpass == encrypt_string)
            {
                string resultProductReceipt = _PmsProductReturnMasterRepo.InsertPmsProductReturnDtlQA(ProductReceiptSelectioNData);

                return resultProductReceipt;
            }
            else
            {
                return "error";
            }
        }

        /// <summary>
        /// Uses the same repository method as the approval but sends mode Edit and leaves
        /// cIsQAReview as the caller sent it.
        /// </summary>
        public string InsertPmsProductReturnDtlQARejected([FromBody] ProductReceiptSelectioNData ProductReceiptSelectioNData)
        {

        // Edit is what tells the shared repository method that this call is the rejection path.
        ProductReceiptSelectioNData.DataopMode = System.Convert.ToInt32(Utilities.DataObjOpenSaveModeEnum.Edit);

            string sessionpass = new PmsLoginMstRepo().GetLoginPass(ProductReceiptSelectioNData.iModifyBy);
            string encrypt_string = Utilities.EncryptPassword(ProductReceiptSelectioNData.Password);
            if (sessionpass == encrypt_string)
            {
                string resultProductReceipt = _PmsProductReturnMasterRepo.InsertPmsProductReturnDtlQA(ProductReceiptSelectioNData);

                return resultProductReceipt;
            }
            else
            {
                return "error";
            }
        }

    }
}
