/*
 * Assembles CompressedGameDescriptor objects through chained With calls, each writing one property
 * on a descriptor created lazily on first use. Build checks that the ten input properties are set
 * and derives the archive id and all paths from them. It then hands the descriptor to the caller
 * and drops its own reference, so the next chain starts from a new descriptor. Derived values
 * overwrite whatever the matching With calls set. A failed check throws
 * CompressedGameDescriptorBuilderException but keeps the partial descriptor, so missing values can
 * still be added before Build is called again.
 */
using System;
using System.IO;

using UnityEngine;

namespace Raltero.Modules.Games.AssetHandling
{
    public class CompressedGameDescriptorBuilder : ICompressedGameDescriptorBuilder
    {
        /// <summary>
        /// Marker file name placed inside the decompression folder; the descriptor's IsAvailable
        /// looks for it.
        /// </summary>
        public const string FILE_ASSETSREADY = "ASSETSREADY.dat";
        /// <summary>
        /// Subfolder of the persistent data path under which every game gets its own decompression
        /// folder.
        /// </summary>
        public const string WWW = "www";

        /// <summary>
        /// Descriptor under construction; null before the first With call and after each Build.
        /// </summary>
        CompressedGameDescriptor descriptor;

        public CompressedGameDescriptorBuilder () 
        { }


        CompressedGameDescriptor Descriptor
        {
            get
            {
                // Creates the descriptor on first access, so a With call made after Build begins a
                // fresh one instead of changing the one already returned.
                descriptor = descriptor ?? new CompressedGameDescriptor ();
                return descriptor;
            }
        }

        public ICompressedGameDescriptorBuilder WithGameId (string gameId)
        {
            Descriptor.GameId = gameId;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithGameTitle (string gameTitle)
        {
            Descriptor.GameTitle = gameTitle;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithGamePrefix (string value)
        {
            Descriptor.GamePrefix = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithVersion (string value)
        {
            Descriptor.Version = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithLaunchFile (string value)
        {
            Descriptor.LaunchFile = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithProdLaunchFile (string value)
        {
            Descriptor.ProdLaunchFile = value;
            return this;
        }

        /// <summary>
        /// Build replaces ArchiveId, and likewise ArchivePath, DecompressionRoot,
        /// DecompressionPath, LaunchPath, ProdLaunchPath and ValidationPath, with derived values,
        /// so what is set through these methods does not survive into the built result.
        /// </summary>
        public ICompressedGameDescriptorBuilder WithArchiveId (string value)
        {
            Descriptor.ArchiveId = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithArchiveFileName (string value)
        {
            Descriptor.ArchiveFileName = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithArchivePath (string value)
        {
            Descriptor.ArchivePath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithDecompressionRoot (string value)
        {
            Descriptor.DecompressionRoot = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithDecompressionPath (string value)
        {
            Descriptor.DecompressionPath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithLaunchPath (string value)
        {
            Descriptor.LaunchPath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithProdLaunchPath (string value)
        {
            Descriptor.ProdLaunchPath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithValidationPath (string value)
        {
            Descriptor.ValidationPath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithSpinServiceGameId (string value)
        {
            Descriptor.SpinServiceGameId = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithPersistentDataPath (string value)
        {
            Descriptor.PersistentDataPath = value;
            return this;
        }

        public ICompressedGameDescriptorBuilder WithCacheFolder (string cacheFolder)
        {
            Descriptor.CacheFolder = cacheFolder;
            return this;
        }

        /// <summary>
        /// Logs whether a path is an existing directory, an existing file or neither; only the last
        /// message includes the path itself.
        /// </summary>
        void DiagnoseFilePath (string id, string path)
        {
            if (Directory.Exists (path))
            {
                Debug.Log ("DIAGNOSING PATH: " + id + " exists and is a directory.");
            }
            else if (File.Exists (path))
            {
                Debug.Log ("DIAGNOSING PATH: " + id + " exists and is a file.");
            }
            else
            {
                Debug.Log ("DIAGNOSING PATH: " + id + ": " + path + "\nDOES NOT EXIST AS FILE OR DIRECTORY");
            }
        }

        public CompressedGameDescriptor Build()
        {
            // Verification must come first: SetPathProperties reads descriptor directly and hands
            // its values to Path.Combine, which throws ArgumentNullException on null arguments.
            Verify ();
            SetPathProperties ();
            CompressedGameDescriptor result = descriptor;
            // Cleared only after the result is captured, so the caller keeps the finished
            // descriptor while the builder is ready for a new chain.
            Clear ();
            return result;
        }

        void SetPathProperties ()
        {
            // Example: prefix "abc", version "1.2", PersistentDataPath "/data" and LaunchFile
            // "index.html" give archive id "abc-1.2", decompression path "/data/www/abc-1.2",
            // launch path "/data/www/abc-1.2/index.html" and validation path
            // "/data/www/abc-1.2/ASSETSREADY.dat".
            string archiveId = string.Format ("{0}-{1}", descriptor.GamePrefix, descriptor.Version);
            // The archive sits in the cache folder, apart from its decompressed copy under the
            // persistent data path.
            string archiveFilePath = Path.Combine (descriptor.CacheFolder, descriptor.ArchiveFileName);
            string decompressionsRoot = Path.Combine (descriptor.PersistentDataPath, WWW);
            string decompressionPath = Path.Combine (decompressionsRoot, archiveId);
            string launchFilePath = Path.Combine (decompressionPath, descriptor.LaunchFile);
            string prodLaunchFilePath = Path.Combine (decompressionPath, descriptor.ProdLaunchFile);

            descriptor.ArchiveId = archiveId;
            descriptor.ArchivePath = archiveFilePath;
            descriptor.DecompressionRoot = decompressionsRoot;
            descriptor.DecompressionPath = decompressionPath;
            descriptor.LaunchPath = launchFilePath;
            descriptor.ProdLaunchPath = prodLaunchFilePath;
            descriptor.ValidationPath = Path.Combine (decompressionPath, FILE_ASSETSREADY);
        }

        /// <summary>
        /// Throws when no With call has been made since the last Build, or when any of the ten
        /// input properties is null; empty strings pass, and the derived path properties are not
        /// checked.
        /// </summary>
        public void Verify()
        {
            if (
                descriptor == null ||
                (
                    descriptor != null &&
                    (
                        descriptor.GameId            == null ||
                        descriptor.GameTitle         == null ||
                        descriptor.GamePrefix        == null ||
                        descriptor.Version           == null ||
                        descriptor.LaunchFile        == null ||
                        descriptor.ProdLaunchFile    == null ||
                        descriptor.ArchiveFileName   == null ||
                        descriptor.SpinServiceGameId == null ||
                        descriptor.CacheFolder       == null ||
                        descriptor.PersistentDataPath == null
                    )
                )
            )
            {
                throw new CompressedGameDescriptorBuilderException ("CompressedGameDescriptor requires every property.");
            }
        }

        void Clear()
        {
            descriptor = null;
        }
    }

    /// <summary>
    /// Thrown by Verify; it carries only a message.
    /// </summary>
    public class CompressedGameDescriptorBuilderException : Exception
    {
        public CompressedGameDescriptorBuilderException(string message):base(message)
        {

        }
    }
}
