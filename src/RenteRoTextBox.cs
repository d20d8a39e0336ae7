using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace LorvoTro
{
    /// <summary>
    /// A TextBox with mandatory input and a numeric key filter. Number formatting is added when
    /// focus leaves and stripped when focus returns.
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]    
    public class RenteRoTextBox : TextBox
    {
        public enum TextBoxType { String, Numeric, Date, Time, Bool }

        private bool _allowParking = true;
        private bool _negative = true;
        private bool _mustInput;
        private bool _autoSkip;
        private bool _commas;
        private char _negativeSuffix;
        private char _negativePrefix;
        private char _positiveSuffix;
        private char _positivePrefix;
        private char _padFill;
        private char _zeroFill;
        private ErrorProvider _errorProvider = new ErrorProvider();
        private bool _alreadyFocused;        

        public RenteRoTextBox()
        {
            // Set here to match the DefaultValues of '-' and true on the properties.
            NegativePrefix = '-';
            AutoSelect = true;
        }
        
        protected override void OnLostFocus(EventArgs e)
        {
            //Validación datos obligatorios. Mostrar mensaje de error.
            if (MustInput && this.Text.Trim() == String.Empty)
            {
                // A blank mandatory field shows the error and takes focus back. It returns before
                // base.OnLostFocus, so no formatting runs.
                _errorProvider.SetError(this, "You must update this field");
                this.Focus();
                return;
            }
            _errorProvider.SetError(this, "");

            if (Type == TextBoxType.Numeric && this.Text.Length > 0)
            {
                // A plain '-' also counts, because text stripped on focus gain carries '-' even
                // when NegativePrefix is another character.
                bool isNegative = this.Text[0] == NegativePrefix || this.Text[0] == '-';
                if (Commas)
                {
                    // All decoration characters are stripped, PadFill only where it leads, before
                    // the sign is put back. "#,#" groups thousands with commas whatever the
                    // culture, so -1234567 becomes "-1,234,567". A value of 0 formats as an empty
                    // string.
                    string replacedtext = Extension.Replace(this.Text, "", new[] { ',', '-', PositiveSuffix, PositivePrefix, NegativeSuffix, NegativePrefix }).TrimStart(PadFill);
                    if (isNegative)
                    {
                        replacedtext = ("-" + replacedtext);
                    }
                    long number;
                    // Text that does not parse as a long is left as it is.
                    if (long.TryParse(replacedtext, out number))
                    {
                        this.Text = string.Format(CultureInfo.InvariantCulture, "{0:#,#}", number);
                    }
                }
                
                if (!isNegative)
                {
                    // A box that does not allow parking is not stripped on focus gain, so a sign
                    // that is already there is not added again.
                    if (PositivePrefix != '\0' && !this.Text.StartsWith(PositivePrefix.ToString()))
                    {
                        this.Text = PositivePrefix + this.Text;
                    }
                    if (PositiveSuffix != '\0' && !this.Text.EndsWith(PositiveSuffix.ToString()))
                    {
                        this.Text = this.Text + PositiveSuffix;
                    }                    
                }
                else
                {
                    // The '-' stays when NegativePrefix is '-' or unset; otherwise it is replaced
                    // by the prefix.
                    if (NegativePrefix != '\0' && NegativePrefix != '-')
                    {
                        this.Text = this.Text.Replace('-', NegativePrefix);
                    }
                    if (NegativeSuffix != '\0' && !this.Text.EndsWith(NegativeSuffix.ToString()))
                    {
                        this.Text = this.Text + NegativeSuffix;
                    }
                }

                if (PadFill != '\0')
                {
                    // Only digits are counted, and each inserted fill adds one, so digits plus
                    // fills end at the stored limit (MaxLength plus the sign slot). The fills go
                    // after a leading prefix so the sign stays first.
                    int digits = Extension.Count(this.Text, x => char.IsDigit(x));

                    if (digits < base.MaxLength)
                    {
                        int index = this.Text.Length > 0 && (this.Text[0] == PositivePrefix || this.Text[0] == NegativePrefix) ? 1 : 0;

                        while (digits < base.MaxLength)
                        {
                            digits++;
                            this.Text = this.Text.Insert(index, PadFill.ToString());
                        }
                    }
                }
            }

            if (Type == TextBoxType.Numeric && this.Text.Length == 0)
            {
                // Empty numeric text becomes ZeroFill copies up to the stored limit. OnGotFocus
                // empties it again when the whole text is that fill.
                this.Text = this.Text.PadLeft(base.MaxLength, ZeroFill);
            }

            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (!AllowParking)
            {
                // A box that does not allow parking clears MustInput for good and passes focus to
                // the next control, if there is one.
                _mustInput = false;
                this.Parent.GetNextControl(this, true)?.Focus();
                return;
            }

            if (Type == TextBoxType.Numeric && this.Text.Length > 0)
            {
                if (this.Text.Length == base.MaxLength)
                {
                    if (Extension.All(this.Text, x => x == ZeroFill))
                    {
                        this.Text = "";
                        return;
                    }
                }
                
                bool isNegative = this.Text[0] == NegativePrefix || this.Text[0] == '-';
                // Formatting is stripped so the user edits bare digits with an optional leading
                // '-'. PadFill is stripped only where it leads, so a '0' fill keeps inner zeros.
                string text = Extension.Replace(this.Text, "", new[] { ',', '-', PositiveSuffix, PositivePrefix, NegativeSuffix, NegativePrefix }).TrimStart(PadFill);
                if (isNegative)
                {
                    text = "-" + text;
                }
                this.Text = text;
            }
            if (AutoSelect)
            {
                SelectAll();
                // _alreadyFocused stops OnMouseUp from selecting all a second time. It is reset in
                // OnLeave, so only the first click after entry selects all.
                _alreadyFocused = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (!_alreadyFocused && SelectionLength == 0)
            {
                SelectAll();
                _alreadyFocused = true;
            }
            base.OnMouseUp(mevent);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            _alreadyFocused = false;
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        public bool AllowParking
        {
            get { return _allowParking; }
            set { _allowParking = value; }
        }

        /// <summary>
        /// Must Input
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get { return _mustInput; }
            set { _mustInput = value; }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        public bool AutoSelect { get; set; }
        
        [DefaultValue(TextBoxType.String)]
        [Category("Behavior")]
        public TextBoxType Type { get; set; }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool Negative
        {
            get
            {
                return _negative;
            }
            set
            {
                if (_negative != value)
                {
                    _negative = value;
                    if (MaxLength != Int32.MaxValue)
                    {
                        base.MaxLength = value ? base.MaxLength + 1 : base.MaxLength - 1;
                    }
                    if (!value)
                    {
                        // Existing minus signs are removed once negatives are turned off.
                        Text = Text.Replace("-", "");
                    }
                }
            }
        }
                
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AutoSkip
        {
            get { return _autoSkip; }
            set { _autoSkip = value; }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool Commas
        {
            get { return _commas; }
            set { _commas = value; }
        }

        [DefaultValue('\0')]
        [Category("Behavior")]
        public char PositivePrefix
        {
            get { return _positivePrefix; }
            set { _positivePrefix = value; }
        }

        [DefaultValue('\0')]
        [Category("Behavior")]
        public char PositiveSuffix
        {
            get { return _positiveSuffix; }
            set { _positiveSuffix = value; }
        }

        [DefaultValue('-')]
        [Category("Behavior")]
        public char NegativePrefix
        {
            get { return _negativePrefix; }
            set { _negativePrefix = value; }
        }

        [DefaultValue('\0')]
        [Category("Behavior")]
        public char NegativeSuffix
        {
            get { return _negativeSuffix; }
            set { _negativeSuffix = value; }
        }

        [DefaultValue('\0')]
        [Category("Behavior")]
        public char PadFill
        {
            get { return _padFill; }
            set { _padFill = value; }
        }

        [DefaultValue('\0')]
        [Category("Behavior")]
        public char ZeroFill
        {
            get { return _zeroFill; }
            set { _zeroFill = value; }
        }

        public override int MaxLength
        {
            get
            {
                return Negative && base.MaxLength != Int32.MaxValue ? base.MaxLength - 1 : base.MaxLength;
            }
            set
            {
                if (value != Int32.MaxValue)
                {
                    // While Negative is on, the stored limit holds one extra character for the
                    // sign: setting 5 stores 6 and still returns 5. Int32.MaxValue means no limit
                    // and is left unchanged.
                    value = Negative ? value + 1 : value;
                }
                base.MaxLength = value;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Shift and Tab are ignored so that Shift+Tab back into a full box does not jump
            // forward again.
            if (e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Tab && Text.Length == base.MaxLength && AutoSkip)
            {
                this.Parent.GetNextControl(this, true)?.Focus();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Type == TextBoxType.Numeric)
            {
                if (!IsKeyNumberValid(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        private bool IsKeyNumberValid(char keyChar)
        {
            if (keyChar == 8 || keyChar == 3 || keyChar == 1 || keyChar == 24) //backspace, ctrl a c x
            {
                return true;
            }
            if (keyChar == 22) //Paste
            {
                string text = Clipboard.GetText();
                // A paste is accepted only if the clipboard holds nothing but digits, so a '-'
                // rejects it. An empty clipboard is accepted.
                return !Extension.Any(text, c => !char.IsDigit(c));
            }
            //Solo Enteros negativos
            if (keyChar == 45) //-
            {
                if (!Negative)
                {
                    return false;
                }
                if (Text.Contains("-"))
                {
                    return false;
                }
                // A minus is allowed only when Negative is on, there is no minus yet, and the
                // caret is at position 0.
                if (SelectionStart != 0)
                {
                    return false;
                }
                return true;
            }
            if (keyChar < 48) // 0 key code
            {
                return false;
            }
            if (keyChar > 57) // 9 key code
            {
                return false;
            }

            if (Negative && Text.Length > 0)
            {
                // Without a leading sign, one slot stays reserved for it. With MaxLength 5 (6
                // stored), "12345" and "-12345" both reject another digit. Edited text carries
                // '-' whatever NegativePrefix is.
                int limit = Text[0] == NegativePrefix || Text[0] == '-' ? base.MaxLength : base.MaxLength - 1;
                if (Text.Length == limit)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
