// Stand-in for Android.App: activities, the application context and alert dialogs, run by the
// phone stand-in (Android.Runtime.Phone).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public string Name { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public View ContentView { get; private set; }
        IMenu _menu;
        internal bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true;

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public MenuInflater MenuInflater => new MenuInflater();

        /// <summary>The options menu as the device opens it: created once, then an item is selected.</summary>
        public bool SelectMenuItem(int id)
        {
            if (_menu == null)
            {
                var menu = new Menu();
                if (!OnCreateOptionsMenu(menu)) return false;
                _menu = menu;
            }
            var item = _menu.FindItem(id);
            return item != null && OnOptionsItemSelected(item);
        }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.From(this).Inflate(layoutResID, null, false);
        }

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void RunOnUiThread(Action action) => Phone.Run(action);

        public void Finish() => Phone.Run(() => Phone.Finish(this));

        public virtual void OnBackPressed() => Finish();
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string[] Items { get; private set; }
        public int CheckedItem { get; private set; } = -1;
        public string PositiveText { get; private set; }
        public string NegativeText { get; private set; }
        IDialogInterfaceOnClickListener _itemListener;
        internal Action<int> ItemAction;
        EventHandler<DialogClickEventArgs> _positive, _negative;
        IDialogInterfaceOnDismissListener _dismissListener;

        public bool IsShowing => Phone.Dialogs.Contains(this);

        public void Show()
        {
            Phone.Run(() =>
            {
                if (IsShowing) return;
                Phone.Dialogs.Add(this);
                Phone.Print("dialog: " + this);
            });
        }

        public void Dismiss()
        {
            Phone.Run(() =>
            {
                if (!Phone.Dialogs.Remove(this)) return;
                Phone.Print("dialog closed: " + Title);
                _dismissListener?.OnDismiss(this);
            });
        }

        /// <summary>The user taps item <paramref name="which"/> of the list.</summary>
        public void Choose(int which)
        {
            if (Items == null || which < 0 || which >= Items.Length) throw new ArgumentOutOfRangeException(nameof(which));
            CheckedItem = which;
            _itemListener?.OnClick(this, which);
            ItemAction?.Invoke(which);
        }

        /// <summary>The user taps the positive or the negative button; the dialog closes.</summary>
        public void Click(bool positive)
        {
            if ((positive ? PositiveText : NegativeText) == null) throw new InvalidOperationException("no such button");
            (positive ? _positive : _negative)?.Invoke(this, new DialogClickEventArgs(positive ? -1 : -2));
            Dismiss();
        }

        public override string ToString()
        {
            var parts = new List<string> { Title };
            if (Message != null) parts.Add(Message);
            if (Items != null) parts.Add("[" + string.Join(", ", Items.Select((item, i) => (i == CheckedItem ? "(x) " : "( ) ") + item)) + "]");
            if (PositiveText != null) parts.Add("ok: " + PositiveText);
            if (NegativeText != null) parts.Add("cancel: " + NegativeText);
            return string.Join(" | ", parts);
        }

        public class Builder
        {
            readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener)
            {
                _dialog.Items = items;
                _dialog.CheckedItem = checkedItem;
                _dialog._itemListener = listener;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.PositiveText = text;
                _dialog._positive = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.NegativeText = text;
                _dialog._negative = handler;
                return this;
            }

            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
            {
                _dialog._dismissListener = listener;
                return this;
            }

            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }
}
