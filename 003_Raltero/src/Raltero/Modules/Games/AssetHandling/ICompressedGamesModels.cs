/*
 * Declares a fluent builder for CompressedGameDescriptor and a model that yields descriptors. Each
 * of the seventeen With methods takes one string and returns the builder, so calls chain in any
 * order and end with Build. The interface does not say which fields Build needs or how it treats
 * unset ones. ICompressedGamesModel returns a descriptor without arguments and a spin-service game
 * id for the active game.
 */
namespace Raltero.Modules.Games.AssetHandling
{
    public interface ICompressedGameDescriptorBuilder
    {
        ICompressedGameDescriptorBuilder WithGameId(string gameId);
        ICompressedGameDescriptorBuilder WithGameTitle(string gameTitle);
        ICompressedGameDescriptorBuilder WithGamePrefix(string gamePrefix);
        ICompressedGameDescriptorBuilder WithVersion(string version);
        ICompressedGameDescriptorBuilder WithLaunchFile(string launchFile);
        ICompressedGameDescriptorBuilder WithProdLaunchFile(string prodLaunchFile);
        ICompressedGameDescriptorBuilder WithArchiveFileName(string archiveFileName);
        ICompressedGameDescriptorBuilder WithArchiveId(string archiveId);
        ICompressedGameDescriptorBuilder WithArchivePath(string archivePath);
        ICompressedGameDescriptorBuilder WithDecompressionRoot(string decompressionRoot);
        ICompressedGameDescriptorBuilder WithDecompressionPath(string decompressionPath);
        ICompressedGameDescriptorBuilder WithLaunchPath(string launchPath);
        ICompressedGameDescriptorBuilder WithProdLaunchPath(string prodLaunchPath);
        ICompressedGameDescriptorBuilder WithValidationPath(string validationPath);
        ICompressedGameDescriptorBuilder WithSpinServiceGameId(string spinServiceGameId);
        ICompressedGameDescriptorBuilder WithCacheFolder(string cacheFolder);
        ICompressedGameDescriptorBuilder WithPersistentDataPath(string persitentDataPath);
        CompressedGameDescriptor Build();
    }

    public interface ICompressedGamesModel
    {
        CompressedGameDescriptor GetDescriptorFromGame();
        string SpinServiceGameIdForActiveGame();
    }
}
