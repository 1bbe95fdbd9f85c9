/*
 * Keeps the tick state of files and folders for a tree, indexed by full path, with one shared
 * store per integer key. Callers fetch a store with GetInstance and fill it with items met while
 * browsing, through the FromCollection adders or SetCheckedItems. Later tick changes go through
 * the Update...PropertyValue methods, which also create entries for paths not yet stored. Two item
 * flags, IsFromCollection and IsUpdatingInternally, make the next update call for that path only
 * clear IsFromCollection instead of applying its value. Queries count or list ticked items below a
 * folder, and ClearAllCheckedItems empties the store and clears IsDirty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AttributesCodeInjector.AttsException;

namespace RalvaFen.CheckedDataModel
{
    public sealed partial class CheckedCollection<T, TU>
    {
        #region Singleton Implementation
        /// <summary>
        /// Registry of stores by key; each closed pairing of T and TU has its own static
        /// dictionary, so key 1 used with two type pairs gives two separate stores.
        /// </summary>
        private static readonly Dictionary<int, CheckedCollection<T, TU>> Instances = new Dictionary<int, CheckedCollection<T, TU>>();

        /// <summary>
        /// Raised by the plain AddUpdateItem overloads, restored by the FromCollection overloads
        /// and cleared by ClearAllCheckedItems; the Update...PropertyValue methods and
        /// SetCheckedItems leave it as it is.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            private set { _isDirty = value; }
        }

        /// <summary>
        /// The first request for a key creates and registers an empty store; later calls with the
        /// same key get that same instance and its ticks.
        /// </summary>
        public static CheckedCollection<T, TU> GetInstance(int key)
        {
            if (Instances.ContainsKey(key))
            {
                return Instances[key];
            }
            var newCollection = new CheckedCollection<T, TU>();
            Instances.Add(key, newCollection);
            return newCollection;
        }
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Keys use the default string comparer, so lookups are exact and case-sensitive:
        /// "C:\A.txt" and "c:\a.txt" are two entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, IFileCheckedItem<T>> _checkedItemsStoredByPath = new ConcurrentDictionary<string, IFileCheckedItem<T>>();
        /// <summary>
        /// Kept apart from the file store, so one path can be stored both as a file and as a
        /// folder.
        /// </summary>
        private readonly ConcurrentDictionary<string, IDirectoryCheckedItem<TU>> _checkedDirectoriesStoredByPath = new ConcurrentDictionary<string, IDirectoryCheckedItem<TU>>();
        #endregion

        [CatchAllExceptionHandling]
        public void AddUpdateItemFromCollection(IFileCheckedItem<T> item)
        {
            // Marking the item first means the next UpdateFilePropertyValue call for this path
            // only clears the mark and does not apply its value.
            item.IsFromCollection = true;
            // Storing an item met while browsing is not a change of the ticks, so IsDirty keeps
            // its value.
            var isDirty = IsDirty;
            AddUpdateItem(item);
            IsDirty = isDirty;
        }

        [CatchAllExceptionHandling]
        public void AddUpdateItem(IFileCheckedItem<T> item)
        {
            // On a duplicate path the incoming item replaces the stored instance; nothing is
            // merged from the old one.
            _checkedItemsStoredByPath.AddOrUpdate(item.Path,
                item,
                (key, value) => item);
            IsDirty = true;
        }

        [CatchAllExceptionHandling]
        public void AddUpdateItemFromCollection(IDirectoryCheckedItem<TU> item)
        {
            item.IsFromCollection = true;
            var isDirty = IsDirty;
            AddUpdateItem(item);
            IsDirty = isDirty;
        }

        [CatchAllExceptionHandling]
        public void AddUpdateItem(IDirectoryCheckedItem<TU> item)
        {
            _checkedDirectoriesStoredByPath.AddOrUpdate(item.Path,
                item,
                (key, value) => item);
            IsDirty = true;
        }

        [CatchAllExceptionHandling]
        public bool IsInFilesCollection(string fullFileName)
        {
            return _checkedItemsStoredByPath.ContainsKey(fullFileName);
        }

#pragma warning disable 168
        [CatchAllExceptionHandling]
        public void UpdateFilePropertyValue(string fullPath, string propertyName, object value)
        {
            // A null path is dropped here because the dictionary lookup would throw on a null key.
            if (fullPath == null)
                return;
            IFileCheckedItem<T> efi;
            _checkedItemsStoredByPath.TryGetValue(fullPath, out efi);
            // An unknown path with a bool or null value creates a new checked entry, so ticking a
            // file that was never loaded still records it.
            if (efi == null)
            {
                Trace("Cannot match the full path '" + (fullPath) + "'.");
                bool valueSetProperly;
                const object nullObject = null;
                // Null passes this check and is stored as unticked.
                if (!(value is bool))
                {
                    valueSetProperly = false;
                    if (value == nullObject)
                        valueSetProperly = true;
                }
                else
                {
                    valueSetProperly = true;
                }
                // For example, the string "yes" fails here and nothing is added, while true, false
                // or null go on.
                if (!valueSetProperly)
                {
                    Trace("Value [" + (value.ToString()) + "] will not be set because it is not bool type, and not type 'null'.");
                    return;
                }
                Trace("Because the value is being set for '" + (propertyName) + "', the new item added to the checked list will have the value '" + (value ?? "null") + "'.");
                // Any property name other than IsChecked adds nothing for an unknown path, even
                // though its value passed the check.
                if (propertyName == "IsChecked")
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    var fileItem = new FileCheckedItem<T>(Path.GetFileName(fullPath), fullPath) { IsChecked = Convert.ToBoolean(value), IsFromCollection = true };
                    // TryAdd does not overwrite, so if another caller stored this path after the
                    // lookup, that item stays and this one is dropped.
                    _checkedItemsStoredByPath.TryAdd(fullPath, fileItem);
                    Trace("No match was found for the value [" + (fullPath) + "] in the file list. Therefore, a new entry was added in the file list, via custom code." + " [" + (fileItem == null ? "null" : "not-null") + "]- FullPath: " + (fileItem == null ? "NULL" : fileItem.Path));
                }
            }
            else
            {
                // A pending flag consumes this call: IsFromCollection is cleared and the value is
                // discarded, so each mark absorbs one update.
                if (efi.IsUpdatingInternally || efi.IsFromCollection)
                    efi.IsFromCollection = false;
                else
                {
                    // Only IsChecked is applied; other property names on a known item change
                    // nothing.
                    switch (propertyName)
                    {
                        case "IsChecked":
                            Trace("Matched the fullName [" + (fullPath) + "] with the value [" + (value ?? "null") + "]");
#pragma warning disable 168
#pragma warning disable 219
                            bool valueSetProperly;
                            const object nullObject = null;
                            if (!(value is bool))
                            {
                                valueSetProperly = false;
                                if (value == nullObject)
                                    valueSetProperly = true;
                            }
                            else
                            {
                                valueSetProperly = true;
                            }
                            if (!valueSetProperly)
                            {
                                Trace("Found a match for the item [" + (fullPath) + "] but did not set the property for name [" + (propertyName) + "], because value [" + (value.ToString()) + "] is not bool type, and is also not type 'null'.");
                                return;
                            }
#pragma warning restore 219
#pragma warning restore 168
                            // The flags and the value are set under a lock on the item so two
                            // callers cannot interleave them; IsFromCollection stays true, so the
                            // next update for this path is absorbed.
                            lock (efi)
                            {
                                efi.IsFromCollection = true;
                                Trace("Since item IsFromCollection is now [" + (efi.IsFromCollection) + "]," + " Group IsFromCollection is set to [" + (efi.IsFromCollection) + "] as well.");
                                Trace("Changing IsChecked value, commit ChangeValue via Dependency Property Changed event.");
                                efi.IsUpdatingInternally = true; // avoid stack overflow
                                efi.IsChecked = Convert.ToBoolean(value);
                            }
                            // Cleared after the lock is released; from here on, the item's next
                            // update is handled normally again.
                            efi.IsUpdatingInternally = false; // enable internal updates
                            break;
                    }
                }
            }
        }
#pragma warning restore 168

        [CatchAllExceptionHandling]
        public IFileCheckedItem<T> GetFileItem(string fullPath)
        {
            IFileCheckedItem<T> item;
            return !_checkedItemsStoredByPath.TryGetValue(fullPath, out item) ? null : item;
        }

        [CatchAllExceptionHandling]
        public bool IsInDirectoriesCollection(string fullPath)
        {
            return _checkedDirectoriesStoredByPath.ContainsKey(fullPath);
        }

#pragma warning disable 168
        /// <summary>
        /// Same protocol as UpdateFilePropertyValue, applied to the directory store; a null value
        /// marks the folder as partly ticked (indeterminate).
        /// </summary>
        [CatchAllExceptionHandling]
        public void UpdateDirectoryPropertyValue(string fullPath, string propertyName, object value)
        {
            if (fullPath == null)
                return;
            IDirectoryCheckedItem<TU> eci;
            _checkedDirectoriesStoredByPath.TryGetValue(fullPath, out eci);
            if (eci == null)
            {
                Trace("Cannot match the full path '" + (fullPath) + "'.");
                bool valueSetProperly;
                const object nullObject = null;
                if (!(value is bool))
                {
                    valueSetProperly = false;
                    if (value == nullObject)
                        valueSetProperly = true;
                }
                else
                {
                    valueSetProperly = true;
                }
                if (!valueSetProperly)
                {
                    Trace("Value [" + (value.ToString()) + "] will not be set because it is not bool type, and not type 'null'.");
                    return;
                }
                Trace("Because the value is being set for '" + (propertyName) + "', the new item added to the checked list will have the value '" + (value ?? "null") + "'.");
                if (propertyName == "IsChecked")
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    var fileItem = new DirectoryCheckedItem<TU>(Path.GetFileName(fullPath), fullPath) { IsChecked = Convert.ToBoolean(value), IsIndeterminate = value == null, IsFromCollection = true };
                    _checkedDirectoriesStoredByPath.TryAdd(fullPath, fileItem);
                    Trace("No match was found for the value [" + (fullPath) + "] in the file list. Therefore, a new entry was added in the file list, via custom code." + " [" + (fileItem == null ? "null" : "not-null") + "]- FullPath: " + (fileItem == null ? "NULL" : fileItem.Path));
                }
            }
            else
            {
                // As for files, a pending flag absorbs this call, so neither IsChecked nor
                // IsIndeterminate changes.
                if (eci.IsUpdatingInternally || eci.IsFromCollection)
                    eci.IsFromCollection = false;
                else
                {
                    switch (propertyName)
                    {
                        case "IsChecked":
                            Trace("Matched the fullName [" + (fullPath) + "] with the value [" + (value ?? "null") + "]");
#pragma warning disable 168
#pragma warning disable 219
                            bool valueSetProperly;
                            const object nullObject = null;
                            if (!(value is bool))
                            {
                                valueSetProperly = false;
                                if (value == nullObject)
                                    valueSetProperly = true;
                            }
                            else
                            {
                                valueSetProperly = true;
                            }
                            if (!valueSetProperly)
                            {
                                Trace("Found a match for the item [" + (fullPath) + "] but did not set the property for name [" + (propertyName) + "], because value [" + (value.ToString()) + "] is not bool type, and is also not type 'null'.");
                                return;
                            }
#pragma warning restore 219
#pragma warning restore 168
                            lock (eci)
                            {
                                eci.IsFromCollection = true;
                                Trace("Since item IsFromCollection is now [" + (eci.IsFromCollection) + "]," + " Group IsFromCollection is set to [" + (eci.IsFromCollection) + "] as well.");
                                Trace("Changing IsChecked value, commit ChangeValue via Dependency Property Changed event.");
                                eci.IsUpdatingInternally = true; // avoid stack overflow
                                eci.IsChecked = Convert.ToBoolean(value);
                                // Set after IsChecked inside the same lock, so null ends as
                                // unticked plus indeterminate, and a bool clears the indeterminate
                                // state.
                                eci.IsIndeterminate = value == null;
                            }
                            eci.IsUpdatingInternally = false; // enable internal updates
                            break;
                    }
                }
            }
        }
#pragma warning restore 168
        [CatchAllExceptionHandling]
        public IDirectoryCheckedItem<TU> GetDirectoryItem(string fullPath)
        {
            IDirectoryCheckedItem<TU> item;
            // Returns null when the path is not stored.
            return !_checkedDirectoriesStoredByPath.TryGetValue(fullPath, out item) ? null : item;
        }

        /// <summary>
        /// Counts the ticked folders below the folder passed in; the folder itself and paths that
        /// only share its name as a prefix ("C:\ab" for "C:\a") are not counted.
        /// </summary>
        [CatchAllExceptionHandling]
        public int TotalCountForDirectoriesInDirectory(string fullName)
        {
            // Example: with "C:\a", "C:\a\b" and "C:\ab" all stored and ticked, fullName "C:\a"
            // gives 1, since only "C:\a\b" lies below it.
            return _checkedDirectoriesStoredByPath.Count(directoryItem => 
                IsBelow(directoryItem.Key, fullName) && directoryItem.Value.IsChecked);
        }

        /// <summary>
        /// Same rule as for directories: counts the ticked files below the folder.
        /// </summary>
        [CatchAllExceptionHandling]
        public int TotalCountForFilesInDirectory(string fullName)
        {
            return _checkedItemsStoredByPath.Count(fileItem => 
                IsBelow(fileItem.Key, fullName) && fileItem.Value.IsChecked);
        }

        /// <summary>
        /// True when path lies inside folder; local paths use "\" and cloud paths "/".
        /// </summary>
        private static bool IsBelow(string path, string folder)
        {
            // With folder "C:\a\" and path "C:\a\b", rest is "b" and is accepted because the
            // folder ends with a separator; a path equal to the folder leaves rest empty and gives
            // false.
            var rest = path.StartsWith(folder) ? path.Substring(folder.Length) : string.Empty;
            return rest.Length > 0 &&
                   (folder.EndsWith(@"\") || folder.EndsWith("/") || rest[0] == '\\' || rest[0] == '/');
        }

        [CatchAllExceptionHandling]
        public void GetCheckedItems(out List<IFileCheckedItem<T>> items)
        {
            // Files count only when IsChecked; a new list is built on each call, so later store
            // changes do not alter it.
            items = _checkedItemsStoredByPath.Values.Where(item =>
              item.IsChecked).ToList();
        }

        [CatchAllExceptionHandling]
        public void GetCheckedItems(out List<IDirectoryCheckedItem<TU>> items)
        {
            // Folders count when ticked or indeterminate, so partly ticked folders are returned
            // too.
            items = _checkedDirectoriesStoredByPath.Values.Where(item =>
              item.IsChecked || item.IsIndeterminate).ToList();
        }

        [CatchAllExceptionHandling]
        public void SetCheckedItems(List<IFileCheckedItem<T>> checkedItems)
        {
            // A null list is ignored; entries replace stored ones by path without raising IsDirty
            // or setting IsFromCollection.
            if (checkedItems == null)
                return;
            foreach (var item in checkedItems)
            {
                _checkedItemsStoredByPath.AddOrUpdate(item.Path,
                    item,
                    (key, value) => item);
            }
        }

        [CatchAllExceptionHandling]
        public void SetCheckedItems(List<IDirectoryCheckedItem<TU>> checkedItems)
        {
            if (checkedItems == null)
                return;
            foreach (var item in checkedItems)
            {
                _checkedDirectoriesStoredByPath.AddOrUpdate(item.Path,
                    item,
                    (key, value) => item);
            }
        }

        /// <summary>
        /// Empties both stores and clears IsDirty, but leaves the instance registration unchanged.
        /// </summary>
        [CatchAllExceptionHandling]
        public void ClearAllCheckedItems()
        {
            _checkedItemsStoredByPath.Clear();
            _checkedDirectoriesStoredByPath.Clear();
            IsDirty = false;
        }
    }
}
