/*
 * Keeps a project's files and custom folders in two in-memory lists and answers queries over them:
 * files by type, document files by translation or rewriting status, files of one custom folder,
 * and the folder tree implied by file paths. A file's Path names the folder holding it, so a
 * folder's files are those whose Path equals it, and its direct subfolders are derived from longer
 * paths by the private GetSubfolderSubfolders. Most queries are deferred LINQ over the live lists,
 * so they reflect the state at enumeration time, including later additions and removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectStorage
    {
        /// <summary>
        /// Holds files of every type; each entry's Type and Folder decide which queries return it.
        /// </summary>
        private List<ProjectFile> files;
        private List<ProjectFolder> folders;

        public int FilesCount
        {
            get { return files.Count; }
        }

        public ProjectStorage()
        {
            files = new List<ProjectFile>();
            folders = new List<ProjectFolder>();
        }
        private IEnumerable<ProjectFile> GetInputFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Input);
        }
        private IEnumerable<ProjectFile> GetDocumentBaseFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Document);
        }
        /// <summary>
        /// Re-yields GetDocumentFiles(documentType) through a loop variable typed
        /// ProjectDocumentFile, so each entry is cast to that class; feeds the subfolder walk.
        /// </summary>
        private IEnumerable<ProjectFile> GetDocumentBaseFiles(ProjectDocumentFileTypes documentType)
        {
            foreach (ProjectDocumentFile file in GetDocumentFiles(documentType))
            {
                yield return file;
            }
        }
        private IEnumerable<ProjectFile> GetDeliveryFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Delivery);
        }
        private IEnumerable<ProjectFile> GetReferenceFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Reference);
        }
        private IEnumerable<ProjectFile> GetCustomFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Custom);
        }
        /// <summary>
        /// Yields the names of folders directly under subfolder, each once, in first-seen order. A
        /// non-empty subfolder gets exactly one trailing backslash, and an empty one means the
        /// root, which every path matches. Example: "a" becomes "a\"; Path "a\b\c\" leaves "b\c\",
        /// cut to "b"; Path "a\" leaves "" and is skipped.
        /// </summary>
        private IEnumerable<string> GetSubfolderSubfolders(IEnumerable<ProjectFile> selectedFiles, string subfolder)
        {
            if (subfolder.Length > 0) subfolder = subfolder.TrimEnd('\\') + '\\';
            List<string> subfolders = new List<string>();
            // Only the leading run of files whose Path equals the subfolder is skipped here; later
            // ones reach the empty-remainder check.
            IEnumerator<ProjectFile> selectedFilesEnumerator = selectedFiles.SkipWhile(f => f.Path == subfolder).GetEnumerator();
            while (selectedFilesEnumerator.MoveNext())
            {
                ProjectFile selectedFile = selectedFilesEnumerator.Current;
                if (!selectedFile.Path.StartsWith(subfolder)) continue;
                string selectedFileStep = selectedFile.Path.Substring(subfolder.Length);
                // Cutting at the first backslash takes paths below the subfolder to end with a
                // backslash.
                if (selectedFileStep.Length > 0) selectedFileStep = selectedFileStep.Substring(0, selectedFileStep.IndexOf('\\'));
                if (selectedFileStep == "") continue;
                if (subfolders.Contains(selectedFileStep)) continue;
                subfolders.Add(selectedFileStep);
                yield return selectedFileStep;
            }
        }
        public void AddFile(ProjectFile file)
        {
            files.Add(file);
        }
        public void AddFolder(ProjectFolder folder)
        {
            folders.Add(folder);
        }
        /// <summary>
        /// The parameter hides the field, so this.files is the storage. List.Remove drops the first
        /// equal entry per item and ignores absent ones. Pass a separate collection, such as a
        /// ToList() copy, since a deferred query over this storage would change the list during its
        /// own enumeration.
        /// </summary>
        public void RemoveFiles(IEnumerable<ProjectFile> files)
        {
            foreach (ProjectFile file in files) this.files.Remove(file);
        }
        public void RemoveFolder(long customFolderId)
        {
            // Files are removed before the folder; Single throws unless exactly one folder has
            // this Id, and then the files are already gone.
            files.RemoveAll(f => f.Folder == customFolderId);
            folders.Remove(folders.Single(f => f.Id == customFolderId));
        }
        public IEnumerable<ProjectFolder> GetCustomFolders()
        {
            return folders;
        }
        public IEnumerable<ProjectFile> GetDocumentFiles()
        {
            return files.Where(f => f.Type == ProjectFileTypes.Document);
        }
        /// <summary>
        /// Source returns every document file; Translated and Rewrited keep files whose status,
        /// compared as a long, is not None, casting each to ProjectDocumentFile. Any other value
        /// returns null.
        /// </summary>
        public IEnumerable<ProjectFile> GetDocumentFiles(ProjectDocumentFileTypes documentType)
        {
            switch (documentType)
            {
                case ProjectDocumentFileTypes.Source:
                    return GetDocumentFiles();
                case ProjectDocumentFileTypes.Translated:
                    return GetDocumentFiles().Where(f => ((ProjectDocumentFile)f).TranslationStatus != (long)ProjectDocumentFileTranslationStatus.None);
                case ProjectDocumentFileTypes.Rewrited:
                    return GetDocumentFiles().Where(f => ((ProjectDocumentFile)f).RewritingStatus != (long)ProjectDocumentFileRewritingStatus.None);
            }
            return null;
        }
        public IEnumerable<ProjectDocumentFile> GetIncludedDocuments()
        {
            // Cast requires every Document-typed file to be a ProjectDocumentFile.
            return GetDocumentFiles().Cast<ProjectDocumentFile>().Where(f => !f.Excluded);
        }
        public IEnumerable<ProjectFile> GetFiles()
        {
            return files;
        }
        /// <summary>
        /// Returns null for a type not listed in the switch.
        /// </summary>
        public IEnumerable<ProjectFile> GetFiles(ProjectFileTypes type)
        {
            switch (type)
            {
                case ProjectFileTypes.Input:
                    return GetInputFiles();
                case ProjectFileTypes.Document:
                    return GetDocumentBaseFiles();
                case ProjectFileTypes.Delivery:
                    return GetDeliveryFiles();
                case ProjectFileTypes.Reference:
                    return GetReferenceFiles();
                case ProjectFileTypes.Custom:
                    return GetCustomFiles();
            }
            return null;
        }
        public IEnumerable<ProjectFile> GetCustomFolderFiles(long folderId)
        {
            return files.Where(f => f.Folder == folderId);
        }

        public IEnumerable<ProjectFile> GetDocumentSubfolderFiles(ProjectDocumentFileTypes documentType, string subfolder)
        {
            // Compares Path exactly as given, without the trailing-backslash normalization of the
            // subfolder walk, so callers must pass the form stored on the files.
            return GetDocumentFiles(documentType).Where(f => f.Path == subfolder);
        }
        public IEnumerable<ProjectFile> GetSubfolderFiles(ProjectFileTypes type, string subfolder)
        {
            return GetFiles(type).Where(f => f.Path == subfolder);
        }
        public IEnumerable<ProjectFile> GetCustomSubfolderFiles(long folderId, string subfolder)
        {
            return GetCustomFolderFiles(folderId).Where(f => f.Path == subfolder);
        }
        public IEnumerable<string> GetDocumentSubfolderSubfolders(ProjectDocumentFileTypes documentType, string subfolder)
        {
            return GetSubfolderSubfolders(GetDocumentBaseFiles(documentType), subfolder);
        }
        public IEnumerable<string> GetSubfolderSubfolders(ProjectFileTypes type, string subfolder)
        {
            return GetSubfolderSubfolders(GetFiles(type), subfolder);
        }
        public IEnumerable<string> GetCustomSubfolderSubfolders(long folderId, string subfolder)
        {
            return GetSubfolderSubfolders(GetCustomFolderFiles(folderId), subfolder);
        }
        public IEnumerable<string> GetSubfoldersPath(ProjectFileTypes folderType)
        {
            // Distinct uses the default ordinal, case-sensitive string comparison.
            return GetFiles(folderType).Select(f => f.Path).Distinct();
        }
        public IEnumerable<string> GetCustomSubfoldersPath(long folderId)
        {
            return GetCustomFolderFiles(folderId).Select(f => f.Path).Distinct();
        }
        public IEnumerable<ProjectFolderUser> GetCustomFolderUsers(long folderId)
        {
            // SingleOrDefault gives null when no folder matches, passed on to the caller, and
            // throws if two folders share the Id.
            ProjectFolder folder = GetCustomFolders().SingleOrDefault(f => f.Id == folderId);
            if (folder == null) return null;
            return folder.Users;
        }
    }
}
