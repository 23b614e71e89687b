/*
 * Request body for the delete call: a list of entries, each holding the ID of one file to delete.
 */
using System.Collections.Generic;


namespace Core.Trash.Clear.Models
{
    public class DeleteFileModel 
    {

        public string fileId { get; set; }

    }

    public class DeleteFilesModel
    {

        public List<DeleteFileModel> delFileData { get; set; }

    }

}
