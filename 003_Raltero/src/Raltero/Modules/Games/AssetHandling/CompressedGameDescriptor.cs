/*
 * Holds what is known about one compressed game package: identifiers, the archive file and its
 * location, the folder it decompresses into, the launch files inside it and a marker file that
 * signals readiness. Setters are internal, so code outside the assembly fills a descriptor through
 * CompressedGameDescriptorBuilder or the obsolete all-arguments constructor. IsAvailable reports
 * readiness by checking the marker file on disk.
 */
using System;
using System.IO;

namespace Raltero.Modules.Games.AssetHandling
{
    public class CompressedGameDescriptor
    {
        /// <summary>
        /// Takes every path ready-made and leaves CacheFolder and PersistentDataPath null; its
        /// parameter order differs from the property order, for instance launchPath is third and
        /// validationPath tenth, so match arguments by name.
        /// </summary>
        [Obsolete("Use CompressedGameDescriptorBuilder instead")]
        public CompressedGameDescriptor (string gameId, string gameTitle,
            string launchPath, string version, string gamePrefix,
            string archivePath,
            string archiveId, string archiveFileName,
            string prodLaunchFile,
            string validationPath, string launchFile, string decompressionRoot,
            string prodLaunchPath, string decompressionPath, string spinServiceGameId)
        {
            GameId = gameId;
            GameTitle = gameTitle;
            LaunchPath = launchPath;
            Version = version;
            GamePrefix = gamePrefix;
            ArchivePath = archivePath;
            ArchiveId = archiveId;
            ArchiveFileName = archiveFileName;
            ProdLaunchFile = prodLaunchFile;
            ValidationPath = validationPath;
            LaunchFile = launchFile;
            DecompressionRoot = decompressionRoot;
            ProdLaunchPath = prodLaunchPath;
            DecompressionPath = decompressionPath;
            SpinServiceGameId = spinServiceGameId;
        }

        /// <summary>
        /// Leaves every property null; the builder starts from this and fills properties one at a
        /// time.
        /// </summary>
        public CompressedGameDescriptor()
        { }

        public string GameId { get; internal set; }

        public string GameTitle { get; internal set; }

        public string GamePrefix { get; internal set; }

        public string Version { get; internal set; }

        public string LaunchFile { get; internal set; }

        public string ProdLaunchFile { get; internal set; }

        public string ArchiveId { get; internal set; }

        public string ArchiveFileName { get; internal set; }

        public string ArchivePath { get; internal set; }

        public string DecompressionRoot { get; internal set; }

        public string DecompressionPath { get; internal set; }

        public string LaunchPath { get; internal set; }

        public string ProdLaunchPath { get; internal set; }

        /// <summary>
        /// Path of the marker file whose existence IsAvailable tests; the builder places it inside
        /// DecompressionPath.
        /// </summary>
        public string ValidationPath { get; internal set; }

        public string SpinServiceGameId { get; internal set; }

        public string CacheFolder { get; internal set; }

        public string PersistentDataPath { get; internal set; }

        public bool IsAvailable()
        {
            // File.Exists returns false for a null path or for a directory, so a descriptor whose
            // ValidationPath was never set reads as unavailable.
            return File.Exists(ValidationPath);
        }
    }
}
