// Stand-in for the phone: starts the app's launcher activity on the Android stand-in, runs typed commands, prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

static class Program
{
    const int QuietMillis = 30000;
    static Looper _looper;

    static int Main(string[] args)
    {
        var i = Array.IndexOf(args, "--data");
        var data = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("ANDROID_DEVICE_DATA") ?? "device-data";
        _looper = Looper.PrepareMainLooper();
        var app = typeof(Ralsaza.Client.Android.Resource).Assembly;
        Application.Install(app, System.IO.Path.GetFullPath(data));
        // The first type in the assembly that has MainLauncher set is launched, not the activity a
        // phone's launcher picks by its intent filter; if there is none, First throws outside the
        // try, so no FATAL EXCEPTION line is printed.
        var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        _looper.Post(() => Activity.Launch(new Intent(Application.Context, launcher), null, null), 0);
        try
        {
            Settle();
            string line = "screen";
            while (Activity.Top != null && line != "quit")
            {
                if (line != "" && !line.StartsWith("#"))
                {
                    try
                    {
                        while (_looper.RunOne())
                        {
                        }
                        Run(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
                        Settle();
                        Print();
                    }
                    catch (Refused e)
                    {
                        Console.WriteLine("! " + e.Message);
                    }
                }
                line = Console.ReadLine()?.Trim() ?? "quit";
                if (Console.IsInputRedirected && line != "quit")
                {
                    Console.WriteLine("> " + line);
                }
            }
            return 0;
        }
        catch (Exception e)
        {
            // An exception the app does not catch ends it, as on Android.
            Console.WriteLine("FATAL EXCEPTION: " + e);
            return 1;
        }
    }

    // Runs the UI queue until it is empty and no async operation is outstanding, or the app waits for the user in a
    // dialog (a password asked for while a request is held), or nothing is posted for a long while.
    static void Settle()
    {
        while (true)
        {
            while (_looper.RunOne())
            {
            }
            if (_looper.Operations == 0 || WaitsForUser() || !_looper.WaitForPost(QuietMillis))
            {
                return;
            }
        }
    }

    static bool WaitsForUser()
    {
        var dialog = Activity.Top?.Dialogs.LastOrDefault();
        return dialog != null && Shown(dialog.Window.DecorView).Any(v => v is Button || v is EditText);
    }

    static void Run(string[] c)
    {
        var arg = c.Length > 2 ? c[2] : "";
        switch (c[0])
        {
            case "screen":
                break;
            case "wait":
                _looper.Advance(Int(c.ElementAtOrDefault(1)));
                break;
            case "back":
                Back();
                break;
            case "click":
                Find(c).PerformClick();
                break;
            case "item":
                var list = Find(c) as ListView ?? throw new Refused(c[1] + " is not a list");
                var n = Int(arg);
                list.PerformItemClick(list.GetChildAt(n) ?? throw new Refused("no row " + n), n, n);
                break;
            case "type":
                Type(Find(c), arg);
                break;
            case "key":
                var field = Field(Find(c), true);
                // Only a key-down event is dispatched, where a real keyboard sends a down and then
                // an up; for enter, the field's OnEditorAction is then called with its own
                // ImeAction.
                field.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, arg == "del" ? Keycode.Del : arg == "enter" ? Keycode.Enter : throw new Refused("key del|enter")));
                if (arg == "enter")
                {
                    field.OnEditorAction(field.ImeAction);
                }
                break;
            case "tap":
                // A tap always lands at x 540, y 50 in the view's own coordinates, whatever the
                // view's size, unlike a finger, which touches wherever it is placed.
                Touch(Find(c), 540, 540);
                break;
            case "swipe":
                var dx = Int(arg);
                Touch(Find(c), dx < 0 ? 980 : 100, dx < 0 ? 980 + dx : 100 + dx);
                break;
            default:
                throw new Refused("commands: type <id> <text>, click <id>, item <list> <n>, swipe <id> <dx>, tap <id>, key <id> del|enter, back, screen, wait <ms>, quit");
        }
    }

    static void Back()
    {
        var top = Activity.Top;
        var dialog = top.Dialogs.LastOrDefault();
        var drawer = Shown(top.Window.DecorView).OfType<DrawerLayout>().FirstOrDefault(d => d.IsOpen);
        if (dialog != null)
        {
            if (dialog.Cancelable)
            {
                dialog.Cancel();
            }
        }
        else if (drawer != null)
        {
            drawer.CloseDrawer((int)GravityFlags.Start);
        }
        else
        {
            top.OnBackPressed();
        }
    }

    // Like a keyboard: clears the field, focuses it, then each character goes to whichever field has focus then.
    static void Type(View view, string text)
    {
        if (view is DatePicker date)
        {
            var d = When(text, "yyyy-MM-dd");
            date.UpdateDate(d.Year, d.Month - 1, d.Day);
            return;
        }
        if (view is TimePicker time)
        {
            var t = When(text, "HH:mm");
            time.CurrentHour = new Java.Lang.Integer(t.Hour);
            time.CurrentMinute = new Java.Lang.Integer(t.Minute);
            return;
        }
        var field = Field(view, false);
        field.Text = "";
        field.RequestFocus();
        foreach (var ch in text)
        {
            while (_looper.RunOne())
            {
            }
            if (field.Focused is EditText focused && (focused.MaxLength == 0 || focused.Text.Length < focused.MaxLength))
            {
                // Each character is appended to the end of whichever field has focus, not inserted
                // at a cursor as a real keyboard does; a MaxLength of 0 counts as no limit, and
                // characters past the limit are dropped.
                focused.Text += ch;
            }
        }
    }

    // The field itself, or in a group its focused (if asked) or first text field.
    static EditText Field(View view, bool focused)
    {
        var fields = view.Tree().OfType<EditText>().Where(f => f.Shown).ToList();
        return (focused ? fields.FirstOrDefault(f => f.IsFocused) : null) ?? fields.FirstOrDefault() ?? throw new Refused("no text field there");
    }

    // Down, four moves and up over 100 ms (a fling when far enough), or a tap when from equals to.
    static void Touch(View view, float from, float to)
    {
        var down = SystemClock.UptimeMillis();
        var steps = from == to ? 1 : 5;
        view.DispatchTouchEvent(MotionEvent.Obtain(down, down, MotionEventActions.Down, from, 50, 0));
        for (var i = 1; i <= steps; i++)
        {
            _looper.Advance(from == to ? 50 : 20);
            var x = from + (to - from) * i / steps;
            view.DispatchTouchEvent(MotionEvent.Obtain(down, SystemClock.UptimeMillis(), i == steps ? MotionEventActions.Up : MotionEventActions.Move, x, 50, 0));
        }
    }

    // "<id>" or "<id>#n" (n from 0) by Resource.Id name, else a view showing that text, in the top window.
    static View Find(string[] c)
    {
        if (c.Length < 2)
        {
            throw new Refused(c[0] + " needs a view");
        }
        var parts = c[1].Split('#');
        var n = parts.Length > 1 ? Int(parts[1]) : 0;
        var top = Activity.Top;
        var views = Shown(top.Dialogs.Count > 0 ? top.Dialogs.Last().Window.DecorView : top.Window.DecorView).ToList();
        var matches = views.Where(v => Name(v) == parts[0]).ToList();
        if (matches.Count == 0)
        {
            matches = views.Where(v => v is TextView t && t.Text == parts[0]).ToList();
        }
        return matches.ElementAtOrDefault(n) ?? throw new Refused("no view " + c[1] + " on screen");
    }

    // The views a person can see: visible ones, and of a drawer layout only its content unless a drawer is open.
    static IEnumerable<View> Shown(View view)
    {
        if (view.Visibility != ViewStates.Visible)
        {
            return Enumerable.Empty<View>();
        }
        return new[] { view }.Concat(Children(view).SelectMany(Shown));
    }

    // An open drawer covers the content.
    static IEnumerable<View> Children(View v)
    {
        return v is DrawerLayout d ? d.IsOpen ? v.Children().Skip(1) : v.Children().Take(1) : v.Children();
    }

    static string Name(View v)
    {
        var res = v.Context.Resources;
        return v.Id != 0 && res.Has(v.Id) ? res.Name(v.Id).Substring(3).Replace("android:", "") : null;
    }

    static void Print()
    {
        var top = Activity.Top;
        if (top == null)
        {
            Console.WriteLine("(app closed)");
            return;
        }
        Console.WriteLine("== " + top.GetType().Name + " ==");
        Print(top.Window.DecorView, 0);
        foreach (var dialog in top.Dialogs)
        {
            Console.WriteLine("== dialog " + (dialog.Owner ?? dialog).GetType().Name + " ==");
            Print(dialog.Window.DecorView, 0);
        }
    }

    static void Print(View v, int depth)
    {
        if (v.Visibility != ViewStates.Visible)
        {
            return;
        }
        var indent = new string(' ', 2 * depth + 2);
        var line = Describe(v);
        if (line != null)
        {
            Console.WriteLine(indent + line);
            depth++;
        }
        if (!v.WillNotDraw && v.GetType().GetMethod("OnDraw", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType.Assembly != typeof(View).Assembly)
        {
            var canvas = new Canvas(Bitmap.CreateBitmap(1080, 540, Bitmap.Config.Argb8888));
            v.Draw(canvas);
            foreach (var drawn in canvas.Drawn)
            {
                Console.WriteLine(indent + "  ~ " + drawn);
            }
        }
        var children = Children(v).ToList();
        for (var i = 0; i < children.Count; i++)
        {
            if (v is ListView)
            {
                Console.WriteLine(indent + "  [" + i + "]");
                Print(children[i], depth + 1);
            }
            else
            {
                Print(children[i], depth);
            }
        }
    }

    // One line per view worth naming: id, type and what it shows; unnamed empty layouts are left out.
    static string Describe(View v)
    {
        var what = "";
        switch (v)
        {
            case CompoundButton b:
                what = (b.Checked ? " [x] " : " [ ] ") + Quote(b.Text);
                break;
            case EditText e:
                what = " " + Quote(e.Text) + (e.Text == "" && e.Hint != null ? " hint=" + Quote(e.Hint) : "") + (e.IsFocused ? " (focused)" : "");
                break;
            case TextView t:
                what = " " + Quote(t.Text);
                break;
            case ImageView image when image.ImageId != 0:
                what = " image=" + v.Resources.Name(image.ImageId).Substring(9);
                break;
            case DatePicker date:
                what = string.Format(" {0:D4}-{1:D2}-{2:D2}", date.Year, date.Month + 1, date.DayOfMonth);
                break;
            case TimePicker time:
                what = string.Format(" {0:D2}:{1:D2}", (int)time.CurrentHour, (int)time.CurrentMinute);
                break;
            case DrawerLayout drawer when drawer.IsOpen:
                what = " (menu open)";
                break;
        }
        var name = Name(v);
        if (name == null && what == "" && !(v is ProgressBar))
        {
            return null;
        }
        return ((name == null ? "" : name + " ") + v.GetType().Name + what + (v.Selected ? " (selected)" : "")).TrimEnd();
    }

    static int Int(string s)
    {
        return int.TryParse(s, out var n) ? n : throw new Refused("not a number: " + s);
    }

    static DateTime When(string s, string format)
    {
        return DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : throw new Refused("expected " + format);
    }

    static string Quote(string s)
    {
        return "\"" + s.Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
    }

    sealed class Refused : Exception
    {
        public Refused(string message) : base(message)
        {
        }
    }
}
