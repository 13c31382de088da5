using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CoreSharedResources
{
    /// <summary>
    /// The metadata file of one folder: a summary line for each saved file of one extension, so
    /// that file lists can be shown without opening every file. The file starts with a header
    /// line naming the extension and the field count; a file with another header is not read and
    /// is rewritten on the next save.
    /// </summary>
    public class FileMetadataStore
    {
        private readonly string folder;
        private readonly string extension;
        private readonly IFileMetaDataReader reader;
        private readonly Dictionary<string, IFileMetadata> entries = new Dictionary<string, IFileMetadata>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens the metadata file of the folder for files ending in the extension (given without
        /// its dot). When the metadata file is missing and createIfMissing is true, an empty one
        /// is written at once.
        /// </summary>
        public FileMetadataStore(string folder, string extension, IFileMetaDataReader reader, bool createIfMissing)
        {
            this.folder = folder;
            this.extension = extension;
            this.reader = reader;

            string path = MetadataPath;
            if (File.Exists(path))
            {
                Load(path);
            }
            else if (createIfMissing)
            {
                Save();
            }
        }

        private string MetadataPath
        {
            get
            {
                return folder + reader.MetadataFileName();
            }
        }

        private string Header
        {
            get
            {
                return "#" + extension + "¤" + reader.ColumnCount();
            }
        }

        private void Load(string path)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            if (lines.Length == 0 || lines[0] != Header)
            {
                return;
            }
            for (int i = 1; i < lines.Length; i++)
            {
                IFileMetadata metadata = reader.ParseMetadata(lines[i]);
                if (metadata != null && metadata.FileName.EndsWith("." + extension, StringComparison.OrdinalIgnoreCase))
                {
                    entries[metadata.FileName] = metadata;
                }
            }
        }

        /// <summary>
        /// Returns the summary of a file. A file not yet in the store is read and added when
        /// createIfMissing is true; otherwise, or when the file cannot be read, null is returned.
        /// </summary>
        public IFileMetadata GetFileInfo(string fileName, bool createIfMissing)
        {
            IFileMetadata metadata;
            if (entries.TryGetValue(fileName, out metadata))
            {
                return metadata;
            }
            if (!createIfMissing)
            {
                return null;
            }
            metadata = reader.CreateMetadataFromFile(fileName);
            if (metadata != null)
            {
                entries[fileName] = metadata;
            }
            return metadata;
        }

        /// <summary>
        /// Adds the summary of a file or replaces the one stored, and writes the metadata file
        /// when save is true. A null summary is ignored.
        /// </summary>
        public void AddUpdateFileInfo(IFileMetadata metadata, bool save)
        {
            if (metadata == null)
            {
                return;
            }
            entries[metadata.FileName] = metadata;
            if (save)
            {
                Save();
            }
        }

        /// <summary>
        /// Drops the summaries of the files that are not in the list, that is files that no
        /// longer exist.
        /// </summary>
        public void CleanupList(List<string> existingFiles)
        {
            HashSet<string> keep = new HashSet<string>(existingFiles, StringComparer.OrdinalIgnoreCase);
            List<string> remove = new List<string>();
            foreach (string fileName in entries.Keys)
            {
                if (!keep.Contains(fileName))
                {
                    remove.Add(fileName);
                }
            }
            foreach (string fileName in remove)
            {
                entries.Remove(fileName);
            }
        }

        /// <summary>
        /// Writes the metadata file.
        /// </summary>
        public void Save()
        {
            List<string> lines = new List<string>();
            lines.Add(Header);
            foreach (IFileMetadata metadata in entries.Values)
            {
                string line = metadata.GetMetadataString();
                if (line.Length > 0)
                {
                    lines.Add(line);
                }
            }
            File.WriteAllLines(MetadataPath, lines, Encoding.UTF8);
        }
    }
}
