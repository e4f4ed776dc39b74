using Android.App;
using Android.Content;
using Android.Net;

namespace com.ixbetia.caligrafer.networkmanager
{
    internal class NetworkStatusMonitor
    {
        public enum NetworkState
        {
            Good,
            Bad,
            Connecting,
            Not_Available
        }

        public static NetworkState State { get; private set; }

        /// <summary>
        /// Reads the active network: none is Not_Available, connecting is Connecting, connected is
        /// Good, anything else Bad.
        /// </summary>
        public static void UpdateNetworkStatus()
        {
            NetworkInfo info = GetActiveNetworkInfo();
            if (info == null)
            {
                State = NetworkState.Not_Available;
            }
            else if (info.IsConnected)
            {
                State = NetworkState.Good;
            }
            else if (info.IsConnectedOrConnecting)
            {
                State = NetworkState.Connecting;
            }
            else
            {
                State = NetworkState.Bad;
            }
        }

        public static bool IsNetworkConnected()
        {
            NetworkInfo info = GetActiveNetworkInfo();
            return info != null && info.IsConnected;
        }

        private static NetworkInfo GetActiveNetworkInfo()
        {
            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            return connectivityManager.ActiveNetworkInfo;
        }
    }
}
