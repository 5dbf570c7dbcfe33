using FensaNix.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace FensaNix.Helpers
{
    /// <summary>
    /// Saves the reference material of tasks: the bytes to the chosen file, and the notes and
    /// reference address as text beside it.
    /// </summary>
    public class ReferenceMaterialsHelper
    {
        private readonly Constants _constants = new Constants();

        public void DownloadReferenceMaterials(List<DramemexTaskModel> tasks, string path)
        {
            try
            {
                foreach (var task in tasks)
                {
                    if (task.ReferenceMaterial != null)
                    {
                        File.WriteAllBytes(path, task.ReferenceMaterial);
                    }

                    if (!string.IsNullOrEmpty(task.Notes) || !string.IsNullOrEmpty(task.ReferenceMaterialUrl))
                    {
                        File.WriteAllText(path + ".txt", task.Notes + Environment.NewLine + task.ReferenceMaterialUrl);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error(_constants.DownloadRefMaterials + ": " + ex.Message + "\n " + ex.StackTrace);
            }
        }
    }
}
