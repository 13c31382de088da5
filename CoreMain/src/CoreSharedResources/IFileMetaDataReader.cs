namespace CoreSharedResources
{
    /// <summary>
    /// Knows one program's file format: where its metadata file lies, how to summarise a saved
    /// file and how to read a summary line back.
    /// </summary>
    public interface IFileMetaDataReader
    {
        /// <summary>
        /// Name of the metadata file, appended to the folder path.
        /// </summary>
        string MetadataFileName();

        /// <summary>
        /// Reads a saved file and returns its summary, or null when the file is missing.
        /// </summary>
        IFileMetadata CreateMetadataFromFile(string fileName);

        /// <summary>
        /// Parses one line of the metadata file, or returns null when it is not a valid line.
        /// </summary>
        IFileMetadata ParseMetadata(string rawData);

        /// <summary>
        /// Number of fields in a line.
        /// </summary>
        int ColumnCount();
    }
}
