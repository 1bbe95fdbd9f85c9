/*
 * Gathers extension helpers for a WPF front end. They turn System.Drawing bitmaps and WPF bitmap
 * sources into BitmapImage objects through an in-memory BMP encoding, and produce transparent
 * BitmapSource objects through a GDI handle. They also toggle or upsert dictionary entries and
 * format a byte count as text. The methods share no state, and DeleteObject is used only by the
 * two transparency converters to free the handle each one creates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;

namespace SolveDor
{
    public static class WpfExtensions
    {
        /// <summary>
        /// Releases the GDI bitmap that GetHbitmap creates, once its bits are copied.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [CatchAllExceptionHandling]
        public static BitmapImage ToBitmapImage(this Bitmap bitmap)
        {
            var ms = new MemoryStream();
            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // The image reads from its own copy of the bytes, so closing ms below does not close
            // the stream the BitmapImage was given.
            bitmapImage.StreamSource = new MemoryStream(ms.ToArray());
            bitmapImage.EndInit();
            ms.Close();

            return bitmapImage;
        }

        [CatchAllExceptionHandling]
        public static BitmapImage ToBitmapImage(this BitmapSource bitmapSource)
        {
            // Encoding the source as a single BMP frame lets it follow the same stream path as the
            // Bitmap overload above.
            var encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();

            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapSource));
            var ms = new MemoryStream();
            encoder.Save(ms);

            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = new MemoryStream(ms.ToArray());
            bitmapImage.EndInit();
            ms.Close();

            return bitmapImage;
        }

        [CatchAllExceptionHandling]
        public static BitmapSource ConvertToTransparentBitmapSource(this Bitmap bitmap)
        {
            // MakeTransparent changes the caller's bitmap in place, so the transparency stays on
            // it after this method returns.
            bitmap.MakeTransparent();
            // GetHbitmap creates a GDI handle; the BitmapSource copies its bits, so it is deleted.
            var hBitmap = bitmap.GetHbitmap();
            var bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            return bitmapSource;
        }

        [CatchAllExceptionHandling]
        public static BitmapSource ConvertToTransparentBitmapSource(this Bitmap bitmap, Color transparencyColorKey)
        {
            // Pixels matching transparencyColorKey become transparent; otherwise the steps match
            // the overload above, including freeing the GDI handle.
            bitmap.MakeTransparent(transparencyColorKey);
            var hBitmap = bitmap.GetHbitmap();
            var bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            return bitmapSource;
        }

        [CatchAllExceptionHandling]
        public static void AddRemoveItemFromCollection<T, TU>(this Dictionary<T, TU> dictionary, T key, TU item, bool isChecked)
        {
            // When isChecked is true the key is added or its value overwritten; when false the key
            // is removed, and a missing key is left alone, so repeating a check or an uncheck has
            // no further effect.
            switch (isChecked)
            {
                case true:
                    if (dictionary.ContainsKey(key))
                        dictionary[key] = item;
                    else
                        dictionary.Add(key, item);
                    break;
                default:
                    if (dictionary.ContainsKey(key))
                        dictionary.Remove(key);
                    break;
            }
        }

        /// <summary>
        /// Allows to add or update an item in a concurrent dictionary.
        /// </summary>
        /// <typeparam name="TKey">Generic dictionary's key type.</typeparam>
        /// <typeparam name="TValue">Generic dictionary's value type.</typeparam>
        /// <param name="dictionary">Concurrent dictionary to add the item to or to update it in.</param>
        /// <param name="key">Dictionary key.</param>
        /// <param name="item">Dictionary value.</param>
        [CatchAllExceptionHandling]
        public static void AddOrUpdateItemFromCollection<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue item)
        {
            // The update delegate ignores the existing value, so an existing key always ends up
            // holding item.
            dictionary.AddOrUpdate(key, item, (k, i) => item);
        }

        [CatchAllExceptionHandling]
        public static String FileSizeConverter(this long value)
        {
            var kb = value;
            var s = String.Empty;

            // Each band divides by its unit with integer division, which drops the fraction: 1536
            // gives 1 kB and 3221225472 gives 3 GB. Values below 1024, including negatives, are
            // shown as bytes.
            if (kb < 1024)
            {
                s = kb + " bytes";
            }
            else if (kb >= 1024 && kb < 1048576)
            {
                kb = kb / 1024;
                s = kb + " kB";
            }
            else if (kb >= 1048576 && kb < 1073741824)
            {
                kb = kb / 1048576;
                s = kb + " MB";
            }
            else if (kb >= 1073741824 && kb < 1099511627776)
            {
                kb = kb / 1073741824;
                s = kb + " GB";
            }
            else if (kb >= 1099511627776)
            {
                kb = kb / 1099511627776;
                s = kb + " TB";
            }

            return s;
        }
    }
}
