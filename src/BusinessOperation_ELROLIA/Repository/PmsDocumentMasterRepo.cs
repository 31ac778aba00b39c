/*
 * Project document storage. An upload is decoded from base64, written to disk below the
 * application's base folder and recorded in PmsDocumentMst with its relative path. The lookup then
 * returns a project's rows, including that path.
 */
using BusinessDTO_ELROLIA;
using System;
using System.Data;
using System.IO;

namespace BusinessOperation_ELROLIA.Repository
{
    public class PmsDocumentMasterRepo
    {
        /// <summary>Writes the document (base64 in vFileData) to Documents/{vWorkSpaceID}/ of the site and records its path.</summary>
        public string FileUploadMasterRepo(GeneralDTO ObjGeneralDTO)
        {
            // A null request returns null before anything touches the disk or the table.
            if (ObjGeneralDTO == null)
                return null;
            // Path.GetFileName keeps only the last segment of each part: vWorkSpaceID "W1" and
            // vFileName "in/a.pdf" give "Documents/W1/a.pdf".
            string vFilePath = "Documents/" + Path.GetFileName(ObjGeneralDTO.vWorkSpaceID) + "/" + Path.GetFileName(ObjGeneralDTO.vFileName);
            string fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, vFilePath);
            // Creates the project folder on first upload; when the folder already exists, this
            // does nothing.
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            // An invalid base64 string throws FormatException here, before the insert, so no row
            // is written. A file that already has this path is overwritten.
            File.WriteAllBytes(fullPath, Convert.FromBase64String(ObjGeneralDTO.vFileData));
            // vFileName is stored as sent, while vFilePath holds only its last segment.
            DataAccess.ExecuteNonQuery("INSERT INTO PmsDocumentMst (vWorkSpaceID, vProjectNo, vFileName, vFilePath, iModifyBy, dModifyOn) VALUES (@vWorkSpaceID, @vProjectNo, @vFileName, @vFilePath, @iModifyBy, NOW())",
                new { ObjGeneralDTO.vWorkSpaceID, ObjGeneralDTO.vProjectNo, ObjGeneralDTO.vFileName, vFilePath, ObjGeneralDTO.iModifyBy });
            return vFilePath;
        }

        public DataTable GetFilePathMasterRepo(string id, string ProjectNo)
        {
            // Every document row of the project, with all columns, ordered by nDocumentNo.
            return DataAccess.ExecuteDataTable("SELECT * FROM PmsDocumentMst WHERE vWorkSpaceID = @id AND vProjectNo = @ProjectNo ORDER BY nDocumentNo", new { id, ProjectNo });
        }
    }
}
