/*
 * WPF value converter that turns a byte count into a display string with a single unit (bytes, kB,
 * MB, GB or TB), stepping by powers of 1024. Convert expects the bound value to be a boxed long.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AttributesCodeInjector.AttsException;

namespace RalvaFen.Converters
{
    [ValueConversion(typeof(long), typeof(string))]
    public class FileSizeConverter : IValueConverter
    {
        [CatchAllExceptionHandlingAttribute]  //This attribute implements the try/catch code block in the IL
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object returnResult;

            // Unboxing needs a boxed long exactly, so a boxed int here throws
            // InvalidCastException.
            long byteSize = (long)value;
            long returnSize;
            string returnString = String.Empty;

            // Negative counts also land here, so -5 gives "-5 bytes".
            if (byteSize < 1024)
            {
                returnString = byteSize + " bytes";
            }
            else if (byteSize >= 1024 && byteSize < 1048576)
            {
                // Integer division truncates: 1536 bytes gives 1 kB, and 1048575 gives 1023 kB.
                returnSize = byteSize / 1024;
                returnString = returnSize + " kB";
            }
            else if (byteSize >= 1048576 && byteSize < 1073741824)
            {
                returnSize = byteSize / 1048576;
                returnString = returnSize + " MB";
            }
            else if (byteSize >= 1073741824 && byteSize < 1099511627776)
            {
                returnSize = byteSize / 1073741824;
                returnString = returnSize + " GB";
            }
            else if (byteSize >= 1099511627776)
            {
                returnSize = byteSize / 1099511627776;
                returnString = returnSize + " TB";
            }

            // String.ToString(IFormatProvider) returns the same string, so culture does not change
            // the text.
            returnResult = returnString.ToString(culture);

            return returnResult;
        }

        [CatchAllExceptionHandlingAttribute]  //This attribute implements the try/catch code block in the IL
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
