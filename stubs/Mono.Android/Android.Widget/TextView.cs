// Stand-in for the Android host (Xamarin.Android API), no pixels: text, buttons, check boxes and images.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private readonly int _maxLength;
        private readonly string _imeOptions;
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _text = Resources.Text(AttributeSet.Get(attrs, "android:text")) ?? "";
            Hint = Resources.Text(AttributeSet.Get(attrs, "android:hint"));
            int.TryParse(AttributeSet.Get(attrs, "android:maxLength"), out _maxLength);
            _imeOptions = AttributeSet.Get(attrs, "android:imeOptions");
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value ?? "";
                if (_maxLength > 0 && _text.Length > _maxLength)
                {
                    _text = _text.Substring(0, _maxLength);
                }
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }

        internal int MaxLength { get { return _maxLength; } }

        // The keyboard's action key: as set in the layout, else Next while a later field can take focus, else Done.
        internal ImeAction ImeAction
        {
            get
            {
                if (_imeOptions != null)
                {
                    return Enum.Parse<ImeAction>(_imeOptions.Replace("action", ""), true);
                }
                return NextField() != null ? ImeAction.Next : ImeAction.Done;
            }
        }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style)
        {
        }

        public virtual void OnEditorAction([GeneratedEnum] ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(EditorAction != null, actionCode, null);
            EditorAction?.Invoke(this, args);
            // Only Next moves on here, and a RequestFocus that fails is ignored. Android's
            // TextView throws IllegalStateException in that case, and on Done hides the soft
            // keyboard, which this stub does not do.
            if (!args.Handled && actionCode == ImeAction.Next)
            {
                NextField()?.RequestFocus();
            }
        }

        private View NextField()
        {
            return Root.Tree().SkipWhile(v => v != this).Skip(1).FirstOrDefault(v => v.Focusable && v.Shown);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Only Del is handled here, and it always removes the last character. Android's
            // EditText edits at the cursor and also types the characters of other keys.
            if (keyCode == Keycode.Del && Text.Length > 0)
            {
                Text = Text.Substring(0, Text.Length - 1);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Clickable stays false here; Android's Button is clickable by default through its style.
    /// </summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _checked = AttributeSet.Get(attrs, "android:checked") == "true";
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Toggle()
        {
            Checked = !Checked;
        }

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = AttributeSet.Get(attrs, "android:src");
            ImageId = src == null ? 0 : Resources.Id(src.Substring(1));
        }

        internal int ImageId { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageId = resId;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
