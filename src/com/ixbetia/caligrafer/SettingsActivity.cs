/*
 * Shows the app's settings screen. The activity builds its header list from an XML resource. The
 * nested preference fragment loads the user preference screen and registers itself for change
 * callbacks on that screen's shared preferences.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.ixbetia.caligrafer
{
    [Activity(Label = "SettingsActivity", Name = "com.ixbetia.caligrafer.SettingsActivity")]
    public class SettingsActivity : PreferenceActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
            }
            catch(Exception ex)
            {
                // A failure in base setup is reported with a long toast and is not rethrown.
                Toast.MakeText(this, this.Resources.GetString(Resource.String.msg_unable_load_settings),ToastLength.Long).Show();
            }         
        }
        public override void OnBuildHeaders(IList<PreferenceActivity.Header> target)
        {
            LoadHeadersFromResource(Resource.Xml.preference_headers, target);
        }
        protected override bool IsValidFragment(string fragmentName)
        {
            try
            {
                // Only fragment names containing "SettingsActivity" may be shown. The registered
                // name com.ixbetia.caligrafer.SettingsActivity_PrefsFragment matches, and a null
                // name lands in the catch and returns false.
                return fragmentName.Contains("SettingsActivity");
            }
            catch(Exception ex)
            {
            }
            return false;
        }
    }


    [Register("com.ixbetia.caligrafer.SettingsActivity_PrefsFragment")]
    public class PrefsFragment : PreferenceFragment, ISharedPreferencesOnSharedPreferenceChangeListener
    {
        ISharedPreferences _sharedPref;
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                AddPreferencesFromResource(Resource.Xml.user_preferences);
                // Registering on the screen's own SharedPreferences routes edits to that store
                // into OnSharedPreferenceChanged.
                PreferenceScreen.SharedPreferences.RegisterOnSharedPreferenceChangeListener(this);
                _sharedPref = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            }
            catch(Exception ex)
            {                  
            }                
        }
        public void OnSharedPreferenceChanged(ISharedPreferences prefs,string key)
        {
        }
    }
}
