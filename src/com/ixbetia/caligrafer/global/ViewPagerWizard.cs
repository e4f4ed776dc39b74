/*
 * Acts as a ViewPager whose swiping can be turned off, so paging then happens only through code.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Support.V4.View;
using Java.Lang;


namespace com.ixbetia.caligrafer.@global
{
	internal class ViewPagerWizard : ViewPager
	{
		/// <summary>
		/// Defaults to false, so swiping stays off until SwipeEnabled is set.
		/// </summary>
		private bool _SwipeEnabled;

		public ViewPagerWizard(Context context) : base(context){}

		public ViewPagerWizard(Context context, IAttributeSet attrs) : base(context,attrs){}

		protected ViewPagerWizard(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer){}

		public bool SwipeEnabled
		{
			get { return _SwipeEnabled; }
			set { _SwipeEnabled = value; }
		}

		/// <summary>
		/// Returning false leaves the touch unhandled, so no drag can start.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
			return SwipeEnabled ? base.OnTouchEvent(e) : false;
		}

		/// <summary>
		/// Returning false never steals the gesture, so child views still receive their touches.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent e)
		{
			return SwipeEnabled ? base.OnInterceptTouchEvent(e) : false;
		}
	}
}
