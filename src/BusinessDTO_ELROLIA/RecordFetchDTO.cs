/*
 * Request shapes for record fetches. Six empty subclasses reuse BusinessDTO_LCS types under this
 * namespace, and three small classes pair a project's vWorkSpaceID with one key: a kit type, a
 * product or a subject.
 */
namespace BusinessDTO_ELROLIA
{
    public class IMPDispensePlanDTO : BusinessDTO_LCS.IMPDispensePlanDTO { }

    public class TreatmentTypeMappingDTO : BusinessDTO_LCS.TreatmentTypeMappingDTO { }

    public class KiTypeDTO : BusinessDTO_LCS.KiTypeDTO { }

    public class DTOStudyProductLabel : BusinessDTO_LCS.DTOStudyProductLabel { }

    public class StudyProductDesignDTO : BusinessDTO_LCS.StudyProductDesignDTO { }

    public class PMSRandomizationDTO : BusinessDTO_LCS.PMSRandomizationDTO { }

    public class AvailableKitDTO
    {
        public string vWorkSpaceID { get; set; }
        public int nKitTypeNo { get; set; }
    }

    public class DTOLabelPrint
    {
        public string vWorkSpaceID { get; set; }
        public int nProductNo { get; set; }
    }

    public class AuditTrailScreeningDTO
    {
        public string vWorkSpaceID { get; set; }
        public string vSubjectId { get; set; }
    }
}
