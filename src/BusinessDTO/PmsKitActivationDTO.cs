namespace BusinessDTO
{
    /// <summary>The kits (their numbers, comma-separated) of a study project to activate, and who activates them.</summary>
    public class PmsKitActivationDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vKitNo { get; set; }
        public int iModifyBy { get; set; }
    }
}
