/*
 * Pages a fixed set of fragments: the page count is the array's length, and each page is the
 * fragment passed at that index.
 */
using Android.Support.V4.App;

namespace com.ixbetia.caligrafer.adapters
{
    class ViewPagerAdapter : FragmentStatePagerAdapter
    {
        readonly Android.Support.V4.App.Fragment[] _fragments;

        public ViewPagerAdapter(FragmentManager fm, params Android.Support.V4.App.Fragment[] fragments) : base(fm)
        {
            _fragments = fragments;
        }

        public override int Count
        {
            get
            {
                return _fragments.Length;
            }
        }
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // Returns the same stored instance on every call, not a new one.
            return _fragments[position];
        }       
    }
}
