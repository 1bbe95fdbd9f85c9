// Stand-in for WpfNumericUpDownControl.NumUpDownControl, a third-party numeric up/down control:
// a plain text box whose Value is the whole number typed into it.
using System.Globalization;
using System.Windows.Controls;

namespace WpfNumericUpDownControl
{
    /// <summary>
    /// A text box holding one whole number.
    /// </summary>
    public class NumUpDownControl : TextBox
    {
        /// <summary>
        /// The number shown; text that is not a whole number reads as 0.
        /// </summary>
        public int Value
        {
            get
            {
                int value;
                return int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value) ? value : 0;
            }
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }
    }
}
