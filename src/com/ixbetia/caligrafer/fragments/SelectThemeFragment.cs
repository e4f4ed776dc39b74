/*
 * Shows two grids of theme entries fetched from a web service, asks for a language first, and on a
 * tap saves the chosen theme and moves to the edit page. OnCreateView binds the views, clears the
 * saved language, builds the language dialog and then calls GetThemes. GetThemes opens the dialog
 * and starts a worker task. That task hides the grids, shows the loader, starts the fetch and
 * polls once a second for up to 30 s, then fills the grids on the UI thread. The loader views and
 * the picked language are static, so every instance of this fragment shares them.
 */
#region UtilityDirectives

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Json;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Views.Animations;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.Preferences;
#endregion


using Android.Views.InputMethods;
using Fragment = Android.Support.V4.App.Fragment;
using com.ixbetia.caligrafer.adapters;
using com.ixbetia.caligrafer.networkmanager;
using com.ixbetia.caligrafer.@global;

namespace com.ixbetia.caligrafer.fragments
{
	public class SelectThemeFragment : Fragment
	{
		/// <summary>
		/// Shared preferences are fetched again in several methods rather than relying on this
		/// field being set.
		/// </summary>
		ISharedPreferences _sharedPref;
		/// <summary>
		/// Semicolon-terminated lists of theme entries, written by the fetch task and read by the
		/// UI thread. GetThemes resets both to empty, since the wait loop treats an empty
		/// _ThemesAll as not yet loaded.
		/// </summary>
		string _ThemesNew = "";
		string _ThemesAll = "";
		/// <summary>
		/// Each fragment keeps its own dialog, so a destroyed activity is not held by a later one.
		/// </summary>
		AlertDialog _LanguageSelectionDialog;

		#region "New Themes"
		GridView _GridViewNew;
		ThemeAdapter _ThemeAdapterNew;
		TextView _TitleNew;
		#endregion

		#region "All Themes"
		GridView _GridViewAll;
		ThemeAdapter _ThemeAdapterAll;
		TextView _TitleAll;
		#endregion

		#region "Animation Loader Declaration"
		/// <summary>
		/// Static fields, so the holder set by the most recent OnCreateView is the one the static
		/// animation methods act on.
		/// </summary>
		private static FrameLayout _ProgressBarHolder;
		private static AlphaAnimation _InAnimation;
		private static AlphaAnimation _OutAnimation;
		#endregion

		public SelectThemeFragment() { }
		/// <summary>
		/// Written by DialogClickListener and read by the dialog's button and dismiss handlers. It
		/// stays empty until a language item is tapped.
		/// </summary>
		private static string _language = "";

		//--------------------------------------------------------------------------------------------------------------------------------------------------
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			try
			{
				View view = inflater.Inflate(Resource.Layout.themes_main, container, false);

				_sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
				// Clearing the saved language means the check in CreateLanguageSelectionDialog
				// finds it empty and builds the dialog.
				_sharedPref.Edit().PutString(Resources.GetString(Resource.String.saved_language), "").Apply();

				#region "Animation Loader Assignment"
				_ProgressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.themes_container);
				#endregion

				#region "Texts"
				_TitleNew = view.FindViewById<TextView>(Resource.Id.select_new_theme);
				_TitleAll = view.FindViewById<TextView>(Resource.Id.select_all_theme);
				#endregion


				#region "New Themes"
				_GridViewNew = view.FindViewById<GridView>(Resource.Id.selectNewThemeGridViewView);
				#endregion

				#region "All Themes"
				_GridViewAll = view.FindViewById<GridView>(Resource.Id.selectAllThemeGridViewView);
				#endregion

				#region "Grid Button Events"
				((MainActivity)Activity).DisableTouchTheft(_GridViewNew);
				((MainActivity)Activity).DisableTouchTheft(_GridViewAll);
				// Both grids share one handler. The sender's view Id tells HandleThemeSelection
				// which adapter to read.
				_GridViewNew.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e) { HandleThemeSelection(((GridView)sender).Id, e.Position); };
				_GridViewAll.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e) { HandleThemeSelection(((GridView)sender).Id, e.Position); };
				#endregion

				#region "Cancel Button Events"
				var btnCancel = view.FindViewById<Button>(Resource.Id.button_skip);
				((MainActivity)Activity).DisableTouchTheft(btnCancel);
				// Skipping theme selection resets the upload image and goes to the gallery page
				// with the options menu enabled.
				btnCancel.Click += delegate (object sender, EventArgs e)
				{
					try
					{
						MainActivity mainActivity = (MainActivity)Activity;
						mainActivity.EnableOptionsMenu();
						mainActivity.ResetUploadImage();
						mainActivity.SetNextPage(Resource.String.nav_gallery);
					}
					catch (Exception x)
					{
						Android.Util.Log.Debug(Resources.GetString(Resource.String.app_tag), x.Message);
					}
				};
				#endregion

				#region "Create Dialog"
				// The dialog has to exist before GetThemes runs, because
				// ShowLanguageSelectionDialog does nothing while it is null.
				CreateLanguageSelectionDialog();
				#endregion

				#region "Get Themes"
				GetThemes();
				#endregion

				return view;
			}
			catch (Exception x)
			{
				Activity.RunOnUiThread(() =>
				{
					Toast.MakeText(Activity, Resources.GetString(Resource.String.app_try_later), ToastLength.Long).Show();
				});
			}
			// Reached only after setup threw, so no view is returned.
			return null;
		}
		//--------------------------------------------------------------------------------------------------------------------------------------------------
		#region "Grid Button Methods"
		public void HandleThemeSelection(int id, int position)
		{
			try
			{
				// Falls back to the default theme URL if the Id matches neither grid.
				string selectedTheme = Resources.GetString(Resource.String.default_theme_url);
				if (Resource.Id.selectNewThemeGridViewView == id)
				{
					selectedTheme = ((string)_GridViewNew.Adapter.GetItem(position));
				}
				else if (Resource.Id.selectAllThemeGridViewView == id)
				{
					selectedTheme = ((string)_GridViewAll.Adapter.GetItem(position));
				}

				// The theme is saved before the edit fragment refreshes its hint and the page
				// changes.
				_sharedPref.Edit().PutString(Resources.GetString(Resource.String.saved_theme), selectedTheme).Apply();
				EditTextFragment editTextFragment = (EditTextFragment)((MainActivity)Activity).GetFragmentInstance(typeof(EditTextFragment));
				if (editTextFragment != null)
				{
					editTextFragment.UpdateTextHint();
					editTextFragment.ShowKeyboard();
				}
				MainActivity mainActivity = (MainActivity)Activity;
				mainActivity.DisableOptionsMenu();
				mainActivity.SetNextPage(Resource.String.frag_edit);

			}
			catch (Exception x)
			{
				Activity.RunOnUiThread(() =>
				{
					Toast.MakeText(Activity, Resources.GetString(Resource.String.app_try_later), ToastLength.Long).Show();
				});
			}
		}
		#endregion
		//--------------------------------------------------------------------------------------------------------------------------------------------------
		public void GetThemes()
		{
			_ThemesNew = "";
			_ThemesAll = "";
			
			// With no network, or while it is connecting, only the loader is hidden and no fetch
			// starts.
			if (NetworkStatusMonitor.State == NetworkStatusMonitor.NetworkState.Not_Available || NetworkStatusMonitor.State == NetworkStatusMonitor.NetworkState.Connecting)
			{
				OutAnimation();
			}
			else
			{
				_sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
				if (_sharedPref.GetString(Resources.GetString(Resource.String.saved_language), "").Length == 0)
				{
					ShowLanguageSelectionDialog();
				}

				#region "Worker Method - FIRE!"
				// This worker runs the blocking wait loop off the UI thread and posts all view
				// changes back through RunOnUiThread.
				Task.Factory.StartNew(() =>
				{
					try
					{
						#region Function to populate on UI

						// Grids and titles are hidden while loading, and the ad fragment is
						// refreshed if present.
						Activity.RunOnUiThread(() =>
						{
							#region "Texts"
							_TitleNew.Visibility = ViewStates.Gone;
							_TitleAll.Visibility = ViewStates.Gone;
							#endregion

							#region "New Themes"
							_GridViewNew.Visibility = ViewStates.Gone;
							#endregion

							#region "All Themes"
							_GridViewAll.Visibility = ViewStates.Gone;
							#endregion

							InAnimation();

							AdvtFragment advt = (AdvtFragment)((MainActivity)Activity).GetFragmentInstance(typeof(AdvtFragment));
							if (advt != null)
							{
								advt.ShowStaticAd();
								advt.LoadAdvertisement();
							}
						});
						#endregion

						#region Background Task
						var tokenSource = new CancellationTokenSource();

						var url = AppPathManager.GetServiceGetThemesUrl();						
						// The async lambda makes StartNew return once it reaches its first await,
						// so nothing here awaits the fetch. The loop below learns the result only
						// through _ThemesAll or the token.
						Task.Factory.StartNew(async () =>
						{
							try
							{
								#region Create Client
								System.Json.JsonValue response = JsonValue.Parse((await NetworkManager.GetServiceResponse(url))[Resources.GetString(Resource.String.result)]);

								// The first value of the parsed result object is read as the new
								// themes and the second as all themes.
								foreach (var item in ((JsonObject)response).Values.ToArray()[0])
								{
									// Each item's JSON text has its quotes stripped, so items "a"
									// and "b" become a;b;.
									_ThemesNew = _ThemesNew + item.ToString().Replace("\"", "") + ";";
								}

								// All themes are joined apart and handed over whole, as the waiting
								// loop below ends once _ThemesAll is not empty.
								string themesAll = "";
								foreach (var item in ((JsonObject)response).Values.ToArray()[1])
								{
									themesAll = themesAll + item.ToString().Replace("\"", "") + ";";
								}
								_ThemesAll = themesAll;
								#endregion
							}
							catch (Exception x)
							{
								Log.Debug(Resources.GetString(Resource.String.app_em), x.Message);
								// Tells the waiting loop at once that no themes will come.
								tokenSource.Cancel();
							}
						}, tokenSource.Token);
						int max_wait_time = 30000;
						int time_waited = 0;
						while (String.IsNullOrEmpty(_ThemesAll))
						{
							// It checks once per second and gives up after 30000 ms, which is 30
							// sleeps, or as soon as the fetch failed, then shows a toast and cancels
							// the token.
							if (time_waited == max_wait_time || tokenSource.IsCancellationRequested)
							{
								Activity.RunOnUiThread(() =>
								{
									Toast.MakeText(Activity, Resources.GetString(Resource.String.system_toast_network_operation_failed), ToastLength.Long).Show();
								});
								if (tokenSource != null) tokenSource.Cancel();
								break;
							}
							Thread.Sleep(1000);
							time_waited = time_waited + 1000;
						}
						
						// After a timeout or a failed fetch the default theme URL is used, so the
						// All grid always gets at least one entry.
						if (String.IsNullOrEmpty(_ThemesAll))
						{
							_ThemesAll = Resources.GetString(Resource.String.default_theme_url);
						}

						#endregion

						//Function to populate on UI
						Activity.RunOnUiThread(() =>
						{
							#region "New Themes"
							// The New grid and its title appear only when that list is non-empty;
							// otherwise they stay hidden from the loading step.
							if (_ThemesNew.Length > 0)
							{
								_ThemeAdapterNew = new ThemeAdapter(Activity, _ThemesNew);
								_GridViewNew.Adapter = _ThemeAdapterNew;
								_GridViewNew.Visibility = ViewStates.Visible;
								_TitleNew.Visibility = ViewStates.Visible;
							}
							#endregion

							#region "All Themes"
							_ThemeAdapterAll = new ThemeAdapter(Activity, _ThemesAll);
							_GridViewAll.Adapter = _ThemeAdapterAll;
							_GridViewAll.Visibility = ViewStates.Visible;
							_TitleAll.Visibility = ViewStates.Visible;
							#endregion
							// The loader is hidden only after both adapters are set.
							OutAnimation();
						});
					}
					catch (Exception x)
					{
						Log.Debug(Resources.GetString(Resource.String.app_em), x.Message);
						Activity.RunOnUiThread(() =>
						{
							Toast.MakeText(Activity, Resources.GetString(Resource.String.app_toast_trylater), ToastLength.Long).Show();
						});
					}
				});
				#endregion
			}
		}
		//--------------------------------------------------------------------------------------------------------------------------------------------------
		#region "Animation Loader Methods"
		private static void InAnimation()
		{
			// Each call makes a fresh 200 ms fade-in. The null check covers calls made before any
			// view has set the holder.
			AlphaAnimation inAnimation = new AlphaAnimation(0f, 1f);
			inAnimation.Duration = 200;
			_InAnimation = inAnimation;
			if (_ProgressBarHolder != null)
			{
				_ProgressBarHolder.Animation = _InAnimation;
				_ProgressBarHolder.Visibility = ViewStates.Visible;
			}
		}

		private static void OutAnimation()
		{
			AlphaAnimation outAnimation = new AlphaAnimation(1f, 0f);
			outAnimation.Duration = 200;
			_OutAnimation = outAnimation;
			if (_ProgressBarHolder != null)
			{
				_ProgressBarHolder.Animation = _OutAnimation;
				_ProgressBarHolder.Visibility = ViewStates.Gone;
			}
		}
		#endregion
		//--------------------------------------------------------------------------------------------------------------------------------------------------		
		#region "Language Selection Dialog"
		internal class DialogClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
		{
			/// <summary>
			/// Language codes that run in parallel with the languageNames shown in the dialog,
			/// indexed by the tapped position.
			/// </summary>
			String[] languages;
			public DialogClickListener(String[] languageValues)
			{
				languages = languageValues;
			}
			public void OnClick(IDialogInterface dialog, int which)
			{
				try
				{
					// An index out of range throws, the exception is swallowed, and _language
					// keeps its previous value.
					if (languages != null) { _language = languages[which]; }
					else { _language = ""; }
				}
				catch (Exception x) { }
			}
		}
		/// <summary>
		/// Wraps an Action so a lambda can serve as the Java dismiss listener.
		/// </summary>
		private sealed class OnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
		{
			private readonly Action action;
			public OnDismissListener(Action action)
			{
				this.action = action;
			}
			public void OnDismiss(IDialogInterface dialog)
			{
				action();
			}
		}		
		/// <summary>
		/// The dialog is built only while no language is saved; otherwise _LanguageSelectionDialog
		/// stays null and is never shown.
		/// </summary>
		private void CreateLanguageSelectionDialog()
		{
			try
			{
				_sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
				if (_sharedPref.GetString(Resources.GetString(Resource.String.saved_language), "").Length == 0)
				{
					var alertDialogBuilder = new AlertDialog.Builder(Activity);
					alertDialogBuilder.SetTitle(Resources.GetString(Resource.String.select_language));

					// -1 starts the dialog with no item selected.
					alertDialogBuilder.SetSingleChoiceItems(Resources.GetStringArray(Resource.Array.languageNames), -1, new DialogClickListener(this.Resources.GetStringArray(Resource.Array.languageValues)));
					// The Proceed button stores the language under saved_user_language. The
					// dismiss handler also runs after this and stores it under saved_language.
					alertDialogBuilder.SetPositiveButton(Resources.GetString(Resource.String.app_proceed), (sender, e) =>
					{
						try
						{
							_sharedPref.Edit().PutString(Resources.GetString(Resource.String.saved_user_language), _language).Apply();
						}
						catch (Exception x) { }
					});
					// On dismiss the choice is saved, and the dialog reopens if it is still empty,
					// so it returns until a language is picked.
					alertDialogBuilder.SetOnDismissListener(new OnDismissListener(() =>
					{
						try
						{
							_sharedPref.Edit().PutString(Resources.GetString(Resource.String.saved_language), _language).Apply();
							if (_language.Length == 0) { ShowLanguageSelectionDialog(); }
						}
						catch (Exception x) { }
					}));
					_LanguageSelectionDialog = alertDialogBuilder.Create();
				}

			}
			catch (Exception x)
			{
				Activity.RunOnUiThread(() =>
				{
					Toast.MakeText(Activity, Resources.GetString(Resource.String.app_try_later), ToastLength.Long).Show();
				});
			}
		}
		/// <summary>
		/// Errors while showing, and a null dialog, are silently ignored.
		/// </summary>
		private void ShowLanguageSelectionDialog()
		{
			try
			{
				if (_LanguageSelectionDialog != null)
				{
					_LanguageSelectionDialog.Show();
				}
			}
			catch (Exception x) { }
		}
		#endregion
		//--------------------------------------------------------------------------------------------------------------------------------------------------
	}
	//--------------------------------------------------------------------------------------------------------------------------------------------------
}
