/*
 * Collects a four-digit PIN in four single-character fields inflated from a layout. Typing moves
 * focus to the next field, emptying a field steps back, and the Delete key wipes all fields and
 * returns to the first. Each text change rereads all fields and raises PincodeEntered while the
 * joined text is four characters long.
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
    internal sealed class PinCodeView : LinearLayout
    {
        private const int NUMBER_OF_DIGITS = 4;

        /// <summary>
        /// The fields are in left-to-right order, and this order drives both focus movement and the
        /// order of characters in Pincode.
        /// </summary>
        private readonly EditText[] _pins;

        public PinCodeView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);

            inflater.Inflate(Resource.Layout.PinCodeView, this, true);

            _pins = new EditText[NUMBER_OF_DIGITS];
            _pins[0] = FindViewById<EditText>(Resource.Id.pin_digit0);
            _pins[1] = FindViewById<EditText>(Resource.Id.pin_digit1);
            _pins[2] = FindViewById<EditText>(Resource.Id.pin_digit2);
            _pins[3] = FindViewById<EditText>(Resource.Id.pin_digit3);

            for (var i = 0; i < _pins.Length; i++)
            {
                var pin = _pins[i];
                pin.KeyPress += (sender, e) =>
                {
                    // Only the key-down of Delete is handled, so the matching key-up does not
                    // clear a second time; other keys are left to the field.
                    if(e.KeyCode == Keycode.Del && e.Event.Action == KeyEventActions.Down)
                    {
                        Pincode = string.Empty;
                        _pins[0].RequestFocus();
                        e.Handled = true;
                        return;
                    }
                    e.Handled = false;
                };

                _pins[i].AfterTextChanged += OnAfterTextChanged;
            }
        }

        public event EventHandler<string> PincodeEntered;

        public string Pincode
        {
            get
            {
                var pincode = string.Empty;
                for (var i = 0; i < _pins.Length; i++)
                {
                    // Fields are joined in order, so fields holding 1, 2, nothing and 4 give 124.
                    pincode += _pins[i].Text;
                }

                return pincode;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    for (var i = 0; i < _pins.Length; i++)
                    {
                        _pins[i].Text = string.Empty;
                    }

                    return;
                }

                // Each character of value goes to one field. Characters beyond four are dropped,
                // and a short value such as 12 leaves the last two fields empty. Every assignment
                // runs OnAfterTextChanged, which moves focus and may raise PincodeEntered.
                for (var i = 0; i < _pins.Length; i++)
                {
                    if (value.Length > i)
                    {
                        _pins[i].Text = value.Substring(i, 1);
                    }
                    else
                    {
                        _pins[i].Text = string.Empty;
                    }
                }
            }
        }
        
        public void Clear()
        {
            Pincode = string.Empty;
            // Emptying the fields runs the text-change handler, which steps focus backwards, so
            // focus is put on the first field afterwards.
            _pins[0].RequestFocus();
        }

        private void OnAfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            var changed = sender as EditText;
            
            var index = GetIndex(changed);
            if (index != null)
            {
                // Advances after a character is typed; the last field has no next field, so focus
                // stays there.
                if (index.Value < _pins.Length - 1 && !string.IsNullOrEmpty(changed.Text) && changed.Text.Length > 0)
                {
                    _pins[index.Value + 1].RequestFocus();
                }

                if (index.Value > 0 && string.IsNullOrEmpty(changed.Text))
                {
                    _pins[index.Value - 1].RequestFocus();
                }
            }

            // This runs on every text change, so editing a digit while all four are present raises
            // the event again.
            if (!string.IsNullOrEmpty(Pincode) && Pincode.Length == NUMBER_OF_DIGITS && PincodeEntered != null)
            {
                PincodeEntered(this, Pincode);
            }
        }

        /// <summary>
        /// Returns null for a sender that is not one of the fields, and OnAfterTextChanged then
        /// leaves focus alone.
        /// </summary>
        private int? GetIndex(EditText view)
        {
            if (view != null)
            {
                for (var i = 0; i < _pins.Length; i++)
                {
                    if (view == _pins[i])
                    {
                        return i;
                    }
                }
            }

            return null;
        }
    }
}
