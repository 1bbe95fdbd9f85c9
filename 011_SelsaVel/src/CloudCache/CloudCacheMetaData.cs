/*
 * Holds descriptive metadata for one cached cloud file as seven string properties, each a plain
 * get/set wrapper over its own private field with no validation or conversion. Sizes and
 * timestamps are kept as text, so whoever fills or reads them does any formatting and parsing. The
 * property names match the members of CloudMetaDataAttributesEnum one to one.
 */
using PostSharp.Aspects;

using AttsInjectorHelper;
using PostSharp.Extensibility;

namespace SelsaVel.CloudCache
{
    [System.Serializable]
    [MefLoggerAttribute.LogOptionsAtributeMethod(options:
        MefLoggerAttribute.LogOptions.LogAfter | MefLoggerAttribute.LogOptions.LogOriginalName)]
    [MulticastAttributeUsage(MulticastTargets.Method, TargetMemberAttributes = MulticastAttributes.Instance,
        Inheritance = MulticastInheritance.Multicast)]
    public struct CloudCacheMetaData
    {
        string _FinalKeyName;
        public string FinalKeyName
        {
            get
            {
                return _FinalKeyName;
            }
            set
            {
                _FinalKeyName = value;
            }
        }

        string _DirectoryName;
        public string DirectoryName
        {
            get
            {
                return _DirectoryName;
            }
            set
            {
                _DirectoryName = value;
            }
        }

        string _FileName;
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }

        string _FilePath;
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }

        /// <summary>
        /// Size is stored as text, not a number, and nothing here checks that it parses.
        /// </summary>
        string _FileSize;
        public string FileSize
        {
            get
            {
                return _FileSize;
            }
            set
            {
                _FileSize = value;
            }
        }

        string _CreationTime;
        public string CreationTime
        {
            get
            {
                return _CreationTime;
            }
            set
            {
                _CreationTime = value;
            }
        }

        string _LastWriteTime;
        public string LastWriteTime
        {
            get
            {
                return _LastWriteTime;
            }
            set
            {
                _LastWriteTime = value;
            }
        }
    }
}
