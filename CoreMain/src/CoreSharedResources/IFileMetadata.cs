namespace CoreSharedResources
{
    /// <summary>
    /// The summary of one saved file, as kept in a folder's metadata file.
    /// </summary>
    public interface IFileMetadata
    {
        /// <summary>
        /// Full path of the file the summary describes.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// The summary as one line of the metadata file.
        /// </summary>
        string GetMetadataString();
    }
}
