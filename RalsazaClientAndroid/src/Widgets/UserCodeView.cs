/*
 * Collects a six-digit user code across six single-character fields, with the same focus stepping
 * as the PIN entry: typing moves forward, emptying moves back and Delete wipes everything.
 * CodeEntered is raised when the joined text reaches six characters and also when Enter is
 * pressed, in which case the code may be shorter. Clear also asks for the soft keyboard on the
 * first field.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace Ralsaza.Client.Android.Widgets
{
    internal sealed class UserCodeView : LinearLayout
    {
        private const int NUMBER_OF_DIGITS = 6;

        private readonly EditText[] _digits;

        public UserCodeView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

            inflater.Inflate(Resource.Layout.UserCodeView, this, true);

            _digits = new EditText[NUMBER_OF_DIGITS];
            _digits[0] = FindViewById<EditText>(Resource.Id.digit_1);
            _digits[1] = FindViewById<EditText>(Resource.Id.digit_2);
            _digits[2] = FindViewById<EditText>(Resource.Id.digit_3);
            _digits[3] = FindViewById<EditText>(Resource.Id.digit_4);
            _digits[4] = FindViewById<EditText>(Resource.Id.digit_5);
            _digits[5] = FindViewById<EditText>(Resource.Id.digit_6);

            for (var i = 0; i < _digits.Length; i++)
            {
                var digit = _digits[i];
                digit.KeyPress += (sender, e) =>
                {
                    // Starts as unhandled so that digit keys reach the field; only the key-down of
                    // Enter or Delete is consumed.
                    e.Handled = false;
                    
                    if (e.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down)
                    {
                        if (CodeEntered != null)
                        {
                            // Passes the current code whatever its length, so a handler must check
                            // it; with three digits typed it receives a three-character string.
                            CodeEntered(this, Code);
                        }
                        e.Handled = true;
                    }
                    
                    if (e.KeyCode == Keycode.Del && e.Event.Action == KeyEventActions.Down)
                    {
                        // Emptying the fields runs the backward focus steps of the text-change
                        // handler, so focus is moved to the first field afterwards.
                        Code = string.Empty;
                        _digits[0].RequestFocus();
                        e.Handled = true;
                    }
                };
                
                _digits[i].AfterTextChanged += OnAfterTextChanged;
            }
        }

        public event EventHandler<string> CodeEntered;

        public string Code
        {
            get
            {
                var code = string.Empty;
                for (var i = 0; i < _digits.Length; i++)
                {
                    code += _digits[i].Text;
                }

                return code;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    for (var i = 0; i < _digits.Length; i++)
                    {
                        _digits[i].Text = string.Empty;
                    }

                    return;
                }

                // One character goes into each field in order. For example, 12345678 fills the six
                // fields with 1 to 6 and drops 7 and 8, while 12 leaves the last four empty. Each
                // assignment runs OnAfterTextChanged.
                for (var i = 0; i < _digits.Length; i++)
                {
                    if (value.Length > i)
                    {
                        _digits[i].Text = value.Substring(i, 1);
                    }
                    else
                    {
                        _digits[i].Text = string.Empty;
                    }
                }
            }
        }

        public void Clear(InputMethodManager imm)
        {
            Code = string.Empty;
            _digits[0].RequestFocus();
            // imm must not be null; the keyboard is requested with the implicit flag rather than
            // as an explicit user request.
            imm.ShowSoftInput(_digits[0], ShowFlags.Implicit);
        }

        private void OnAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            var changed = sender as EditText;
            
            var index = GetIndex(changed);
            if (index != null)
            {
                // Advances after a character is typed; the sixth field has no next field, so focus
                // stays there.
                if (index.Value < _digits.Length - 1 && !string.IsNullOrEmpty(changed.Text) && changed.Text.Length > 0)
                {
                    _digits[index.Value + 1].RequestFocus();
                }

                // Steps back when a field becomes empty; the first field keeps focus.
                if (index.Value > 0 && string.IsNullOrEmpty(changed.Text))
                {
                    _digits[index.Value - 1].RequestFocus();
                }
            }

            // This runs on every text change, so replacing a digit while all six are filled raises
            // CodeEntered again.
            if (!string.IsNullOrEmpty(Code) && Code.Length == NUMBER_OF_DIGITS)
            {
                if (CodeEntered != null)
                {
                    CodeEntered(this, Code);
                }
            }
        }

        /// <summary>
        /// Returns null for senders that are not among the fields, and focus is then left
        /// unchanged.
        /// </summary>
        private int? GetIndex(EditText view)
        {
            if (view != null)
            {
                for (var i = 0; i < _digits.Length; i++)
                {
                    if (view == _digits[i])
                    {
                        return i;
                    }
                }
            }

            return null;
        }
    }
}
