using System;

namespace RalteDor.CloudCache
{
    /// <summary>
    /// Every field is a string, so values such as sizes and times are kept already formatted; a
    /// 2048-byte file has FileSize "2048". Serializable lets the struct be persisted or passed
    /// along as one value.
    /// </summary>
    [Serializable]
    public struct CloudCacheMetaData
    {
        /// <summary>
        /// Boto 'final' filename: _user_docs_anchor1_1.jpg.metadata.txt
        /// </summary>
        public string FinalKeyName { get; set; }

        /// <summary>
        /// Derrived by FileInfo.DirectoryName.
        /// IclTest/.../stuff/user/docs/surf/anchor1/anchor1_1.jpg
        /// </summary>
        public string DirectoryName { get; set; }

        /// <summary>
        /// Derrived by FileInfo.Name.
        /// anchor1_1.jpg
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Derrived by FileInfo.FullName.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Derrived by FileInfo.Length.ToString().
        /// </summary>
        public string FileSize { get; set; }

        /// <summary>
        /// Derrived by FileInfo.CreationTime.
        /// </summary>
        public string CreationTime { get; set; }

        /// <summary>
        /// Derrived by lastWriteTime.ToString().
        /// </summary>
        public string LastWriteTime { get; set; }
    }

}
