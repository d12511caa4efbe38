/*
 * Builds one fixed project storage and checks how ProjectStorage lists, filters, nests and removes
 * its files and folders. Every test calls Storage() afresh, so removals in one test never reach
 * another. Ids turns each result into an id array, which makes the order of results part of every
 * assertion. Folder paths end in a backslash, and the empty path is the root.
 */
using System;
using System.Linq;
using Xunit;

namespace VelleLio.Common.Tests
{
    public class ProjectStorageTests
    {
        /// <summary>
        /// Name is derived from the id, so id 3 gives "doc3". A non-zero translation or rewriting
        /// status is what the status tests later select on.
        /// </summary>
        static ProjectDocumentFile Document(long id, string path, long translation = 0, long rewriting = 0, bool excluded = false)
        {
            return new ProjectDocumentFile { Id = id, Name = "doc" + id, Type = ProjectFileTypes.Document, Path = path, TranslationStatus = translation, RewritingStatus = rewriting, Excluded = excluded };
        }

        static ProjectStorage Storage()
        {
            // The fixture has three documents: 1 at the root and translated, 2 in a\ and
            // rewritten, and 3 in a\b\ and excluded. It also has reference file 4, custom files 5
            // and 6 in folder 10, and custom file 7 in folder 11. Folder 10 gets one user, so its
            // user list has exactly one entry.
            var storage = new ProjectStorage();
            storage.AddFile(Document(1, "", translation: 2));
            storage.AddFile(Document(2, "a\\", rewriting: 1));
            storage.AddFile(Document(3, "a\\b\\", excluded: true));
            storage.AddFile(new ProjectFile { Id = 4, Type = ProjectFileTypes.Reference, Path = "ref\\" });
            storage.AddFile(new ProjectFile { Id = 5, Type = ProjectFileTypes.Custom, Path = "x\\y\\", Folder = 10 });
            storage.AddFile(new ProjectFile { Id = 6, Type = ProjectFileTypes.Custom, Path = "z\\", Folder = 10 });
            storage.AddFile(new ProjectFile { Id = 7, Type = ProjectFileTypes.Custom, Path = "", Folder = 11 });
            var folder = new ProjectFolder { Id = 10 };
            folder.Users.Add(new ProjectFolderUser());
            storage.AddFolder(folder);
            storage.AddFolder(new ProjectFolder { Id = 11 });
            return storage;
        }

        static long[] Ids(System.Collections.Generic.IEnumerable<ProjectFile> files) => files.Select(f => f.Id).ToArray();

        [Fact]
        public void AProjectsFilesAreListedByTypeAndFolder()
        {
            ProjectStorage storage = Storage();

            Assert.Equal(7, storage.FilesCount);
            Assert.Equal(new long[] { 1, 2, 3 }, Ids(storage.GetFiles(ProjectFileTypes.Document)));
            Assert.Equal(new long[] { 4 }, Ids(storage.GetFiles(ProjectFileTypes.Reference)));
            Assert.Empty(storage.GetFiles(ProjectFileTypes.Delivery));
            // Undefined gives null rather than an empty sequence, while Delivery, which has no
            // files, gives an empty one; both results are pinned here.
            Assert.Null(storage.GetFiles(ProjectFileTypes.Undefined));
            Assert.Equal(new long[] { 5, 6 }, Ids(storage.GetCustomFolderFiles(10)));
            // Document 3 is excluded, so only 1 and 2 count as included.
            Assert.Equal(new long[] { 1, 2 }, storage.GetIncludedDocuments().Select(f => f.Id).ToArray());
            Assert.Single(storage.GetCustomFolderUsers(10));
            // Folder id 12 is unknown, and the result is null rather than an empty list.
            Assert.Null(storage.GetCustomFolderUsers(12));
        }

        [Fact]
        public void DocumentsAreSelectedByTheirProcessingStatus()
        {
            ProjectStorage storage = Storage();

            // Source returns every document whatever its status. Translated returns only id 1
            // (translation 2), and Rewrited returns only id 2 (rewriting 1).
            Assert.Equal(new long[] { 1, 2, 3 }, Ids(storage.GetDocumentFiles(ProjectDocumentFileTypes.Source)));
            Assert.Equal(new long[] { 1 }, Ids(storage.GetDocumentFiles(ProjectDocumentFileTypes.Translated)));
            Assert.Equal(new long[] { 2 }, Ids(storage.GetDocumentFiles(ProjectDocumentFileTypes.Rewrited)));
            Assert.Null(storage.GetDocumentFiles(ProjectDocumentFileTypes.Undefined));
            Assert.Equal(new long[] { 2 }, Ids(storage.GetDocumentSubfolderFiles(ProjectDocumentFileTypes.Rewrited, "a\\")));
        }

        [Fact]
        public void SubfoldersAreListedOneLevelBelowAPath()
        {
            ProjectStorage storage = Storage();

            // Only direct children are named, without the trailing backslash: the root yields "a"
            // though a\b\ also exists, and "a" yields "b".
            Assert.Equal(new[] { "a" }, storage.GetSubfolderSubfolders(ProjectFileTypes.Document, "").ToArray());
            Assert.Equal(new[] { "b" }, storage.GetSubfolderSubfolders(ProjectFileTypes.Document, "a").ToArray());
            Assert.Empty(storage.GetSubfolderSubfolders(ProjectFileTypes.Document, "a\\b\\"));
            // Only document 2 is rewritten, so only its folder "a" shows under the root.
            Assert.Equal(new[] { "a" }, storage.GetDocumentSubfolderSubfolders(ProjectDocumentFileTypes.Rewrited, "").ToArray());
            Assert.Equal(new[] { "x", "z" }, storage.GetCustomSubfolderSubfolders(10, "").ToArray());
            Assert.Equal(new[] { "y" }, storage.GetCustomSubfolderSubfolders(10, "x\\").ToArray());

            Assert.Equal(new long[] { 2 }, Ids(storage.GetSubfolderFiles(ProjectFileTypes.Document, "a\\")));
            // File lookup compares the stored path exactly, so "a" without its trailing backslash
            // finds nothing, while "a\" finds document 2.
            Assert.Empty(storage.GetSubfolderFiles(ProjectFileTypes.Document, "a"));
            Assert.Equal(new long[] { 6 }, Ids(storage.GetCustomSubfolderFiles(10, "z\\")));
            // Each distinct full path appears once, with the root as the empty string.
            Assert.Equal(new[] { "", "a\\", "a\\b\\" }, storage.GetSubfoldersPath(ProjectFileTypes.Document).ToArray());
            Assert.Equal(new[] { "x\\y\\", "z\\" }, storage.GetCustomSubfoldersPath(10).ToArray());
        }

        [Fact]
        public void RemovingAFolderRemovesItsFiles()
        {
            ProjectStorage storage = Storage();

            // Removing folder 10 also drops its files 5 and 6, and a second removal of the same id
            // throws.
            storage.RemoveFolder(10);
            Assert.Equal(new long[] { 1, 2, 3, 4, 7 }, Ids(storage.GetFiles()));
            Assert.Equal(new long[] { 11 }, storage.GetCustomFolders().Select(f => f.Id).ToArray());
            Assert.Throws<InvalidOperationException>(() => storage.RemoveFolder(10));

            // ToList copies the reference files before removal, so RemoveFiles is handed a
            // separate list rather than a query over the storage it changes.
            storage.RemoveFiles(storage.GetFiles(ProjectFileTypes.Reference).ToList());
            Assert.Equal(new long[] { 1, 2, 3, 7 }, Ids(storage.GetFiles()));
        }
    }
}
