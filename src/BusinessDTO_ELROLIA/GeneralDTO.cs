/*
 * One document upload: base64 bytes in vFileData, which PmsDocumentMasterRepo decodes and saves
 * under a folder taken from vWorkSpaceID.
 */
namespace BusinessDTO_ELROLIA
{
    public class GeneralDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vProjectNo { get; set; }
        public string vFileName { get; set; }
        public string vFileData { get; set; }
        public int iModifyBy { get; set; }
    }
}
