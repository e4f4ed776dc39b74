/*
 * Lets the user type text, keeps the submit button enabled only while the box holds text, and on
 * submit checks the text against the activity's control-character regex. Text that passes is saved
 * to the default shared preferences, then the image fragment and the advert fragment are called
 * and the activity moves to the show-images page. A second button sends the user back to an
 * earlier page, chosen by a stored preference. ShowKeyboard and UpdateTextHint use _root and _imm,
 * so they need OnCreateView to have finished first.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using Android.Gms.Ads;
using Android.Support.V4.App;

using System.Text.RegularExpressions;
using com.ixbetia.caligrafer.fragments;

namespace com.ixbetia.caligrafer.fragments
{
    public class EditTextFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Set in OnCreateView and used by the submit handler and ShowKeyboard to hide or show the
        /// soft keyboard.
        /// </summary>
        private InputMethodManager _imm;
        /// <summary>
        /// Inflated view that the later methods search for the text box.
        /// </summary>
        private View _root;

        public EditTextFragment()
        {
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Inflate the layout for this fragment
                _root = inflater.Inflate(Resource.Layout.fragment_edit_text, container, false);

                ISharedPreferences sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
                // Clears the stored number-of-images value to an empty string each time this view
                // is built.
                sharedPref.Edit().PutString(Resources.GetString(Resource.String.sharedPreferenceNumberOfImagesKey), "").Apply();

                _imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                EditText editText = _root.FindViewById<EditText>(Resource.Id.edittextUserSeed);
                ((MainActivity)Activity).DisableTouchTheft(editText);
                // The hint joins the prompt and the selected font family, or the default family if
                // none is stored, with "; " between them.
                editText.Hint = Resources.GetString(Resource.String.pleaseEnterSomeTextHere) + "; " + sharedPref.GetString(Resources.GetString(Resource.String.sharedPreferenceSelectedFontFamilyKey), Resources.GetString(Resource.String.defaultFontFamily));
                Button getImages = _root.FindViewById<Button>(Resource.Id.buttonShuffle);
                ((MainActivity)Activity).DisableTouchTheft(getImages);
                // Starts disabled, so a submit cannot happen until a text change has made the box
                // non-empty.
                getImages.Enabled = false;

                editText.AfterTextChanged += new System.EventHandler<Android.Text.AfterTextChangedEventArgs>((object sender, AfterTextChangedEventArgs e)=> {
                    try
                    {
                        // Runs after every edit. Deleting the last character makes Length 0 and
                        // disables the button again.
                        if (editText.Text.Length == 0)
                        {
                            getImages.Enabled = false;
                        }
                        else
                        {
                            getImages.Enabled = true;
                        }
                    }
                    catch(Exception){}
                    
                });
                getImages.Click += new System.EventHandler((object sender, EventArgs e)=> {
                    try
                    {
                        _imm.HideSoftInputFromWindow(editText.WindowToken, 0);

                        // If the pattern matches anywhere in the text, a toast naming the selected
                        // font family is shown and the handler returns before saving, loading or
                        // navigating.
                        Regex regex = new Regex(MainActivity.ctrlCharFilterRegex);
                        if (regex.IsMatch(editText.Text))
                        {
                            Activity.RunOnUiThread(() => {
                                string message = string.Format(Resources.GetString(Resource.String.invalidCharactersForFontFamily), sharedPref.GetString(Resources.GetString(Resource.String.sharedPreferenceSelectedFontFamilyKey), Resources.GetString(Resource.String.defaultFontFamily)));
                                Toast.MakeText(Activity, message, ToastLength.Short).Show();
                            });
                            return;
                        }

                        // The input is stored only after it passes the regex check, and before the
                        // other fragments are called.
                        sharedPref.Edit().PutString(Resources.GetString(Resource.String.sharedPreferenceUserInputKey), editText.Text).Apply();

                        // Each fragment lookup is null-checked, so a missing instance only skips
                        // that step and navigation still happens.
                        GetImagesFragment getImagesFrag = (GetImagesFragment)((MainActivity)Activity).GetFragmentInstance(typeof(GetImagesFragment));
                        if (getImagesFrag != null)
                        {
                            getImagesFrag.LoadImages();
                        }

                        AdvtFragment advtFragment = (AdvtFragment)((MainActivity)Activity).GetFragmentInstance(typeof(AdvtFragment));
                        if (advtFragment != null)
                        {
                            advtFragment.ShowAdvertisement();
                        }

                        ((MainActivity)Activity).SetNextPage(Resource.Id.navigation_show_images);
                    }
                    catch (Java.Lang.IllegalStateException ex)
                    {
                        // The illegal-state error and any other error are both only logged, so a
                        // failure leaves the user on this page.
                        Log.Debug("Caligrafer", ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Caligrafer", ex.Message);
                    }
                });

                Button template = _root.FindViewById<Button>(Resource.Id.tmpButton);
                ((MainActivity)Activity).DisableTouchTheft(template);
                template.Click += new System.EventHandler((object sender, EventArgs e)=>{
                    try
                    {
                        //we have used the template, we go back to the last images (if any) that were displayed.
                        if (sharedPref.GetString(Resources.GetString(Resource.String.sharedPreferenceDisplayLastImageListKey), Resources.GetString(Resource.String.defaultFalseSharedPreferenceBoolean)).Length == 0)
                        {
                            MainActivity mainActivity = (MainActivity)Activity;
                            // Both branches enable the options menu before changing page.
                            mainActivity.EnableOptionsMenu();
                            mainActivity.SetPreviousPage(Resource.Id.navigation_enter_text, Resource.Id.navigation_templates);
                        }
                        else
                        {
                            //show options menu
                            MainActivity mainActivity = (MainActivity)Activity;
                            mainActivity.EnableOptionsMenu();
                            mainActivity.SetPreviousPage(Resource.Id.navigation_enter_text);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("Caligrafer", ex.Message);
                    }
                });
                return _root;
            }
            catch (Exception e)
            {
                Log.Debug("Caligrafer", e.Message);
            }
            // Reached only when the setup above throws; the error is logged and null is returned
            // in place of a view.
            return null;
        }

        public void ShowKeyboard()
        {
            // The keyboard is toggled only if the text box actually takes focus.
            if (_root.FindViewById<EditText>(Resource.Id.edittextUserSeed).RequestFocus())
            {
                _imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }
        }
        //so that the "text hint" gets updated when the user changes its selected font choice
        //in settings (i.e. the preference changes)
        public void UpdateTextHint()
        {
            EditText editText = _root.FindViewById<EditText>(Resource.Id.edittextUserSeed);
            ((MainActivity)Activity).DisableTouchTheft(editText);
            ISharedPreferences sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            editText.Hint = Resources.GetString(Resource.String.pleaseEnterSomeTextHere) + "; " + sharedPref.GetString(Resources.GetString(Resource.String.sharedPreferenceSelectedFontFamilyKey), Resources.GetString(Resource.String.defaultFontFamily));
        }

    }
}
