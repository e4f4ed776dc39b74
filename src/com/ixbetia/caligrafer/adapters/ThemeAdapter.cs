/*
 * Supplies list rows for theme names, one row per entry split from the string given to the
 * constructor, each shown in a txtTheme text view.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Linq;

namespace com.ixbetia.caligrafer.adapters
{
	class ThemeAdapter : BaseAdapter<string>
	{
		Context _context;
		readonly List<string> _themes;
        public ThemeAdapter(Context context, string themes)
		{
			_context = context;
            // Themes arrive as one ';'-joined string, e.g. "a;b;" gives two rows; empty entries
            // are dropped and a null string throws.
            _themes = themes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		public override string this[int position]
		{
			get
			{
				// Positions run from 0 to Count - 1, and any other value throws.
				return _themes[position];
			}
		}

		public override int Count
		{
			get
			{
                return _themes.Count;
			}
		}

		/// <summary>
		/// The row's position doubles as its id.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
            // A recycled row is reused as it is and only its text is replaced, so each row
            // inflates theme_adapter once.
            View view = convertView;
            if (view == null)
            {
                view = LayoutInflater.From(_context).Inflate(Resource.Layout.theme_adapter, parent, false);
            }            
            view.FindViewById<TextView>(Resource.Id.txtTheme).Text = _themes[position];
            return view;
		}
	}
}
