using System;
using Android.App;
using Android.Content;
using Android.Net;

namespace com.ixbetia.caligrafer.networkmanager
{
    [BroadcastReceiver]
    /// <summary>
    /// When connectivity changed (e.g. from move, to WIFI), 
    /// it activites registered broadcast receiver mothod OnRecevie. 
    /// This method register these functions to CoonectivityBroadcastReceiver's NetworkStatusChanged events.
    /// This activity must implement with singleton for event registeration. 
    /// Every registered acitivity's events are actived accordingly
    /// </summary>
    internal class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Static so only one receiver is registered with Android at a time. Start throws while it
        /// is set, and Stop clears it.
        /// </summary>
        private static NetworkStatusBroadcastReceiver _broadcastReceiver = null;
        private NetworkStatusMonitor.NetworkState _state;
        public event EventHandler NetworkStatusChanged;

        public NetworkStatusBroadcastReceiver()
        {
        }

        public void Stop()
        {
            if (_broadcastReceiver != null)
            {
                Application.Context.UnregisterReceiver(_broadcastReceiver);
                _broadcastReceiver = null;
            }
        }

        public void Start()
        {
            if (_broadcastReceiver != null)
                throw new InvalidOperationException("NetworkStatusBroadcase class need to be singleton.");

            // The registered object is a new instance. Its OnReceive raises its own event, which
            // runs OnNetworkStatusChanged on the instance that called Start and owns _state and
            // the subscribers.
            _broadcastReceiver = new NetworkStatusBroadcastReceiver();
            _broadcastReceiver.NetworkStatusChanged += OnNetworkStatusChanged;
            NetworkStatusMonitor.UpdateNetworkStatus();
            // The baseline is taken before registering, so later broadcasts notify only when the
            // state differs from it.
            _state = NetworkStatusMonitor.State;

            Application.Context.RegisterReceiver(_broadcastReceiver,
                                                                new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        public override void OnReceive(Context context, Intent intent)
        {
            EventHandler handler = NetworkStatusChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///  This method works for connectivity immediately after network connected. 
        ///    e.g. WIFI --> 3G case after WIF disconnected.
        ///  However, for network disconnection, the _broadcastReceiver.OnReceiver cannot get 
        ///  accurate network status, because the disconnnection is not confirm yet at this time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            NetworkStatusMonitor.UpdateNetworkStatus();
            if (_state != NetworkStatusMonitor.State)
            {
                // The subscribers of this, the started instance, are told; the screen is told
                // whether or not there are any.
                EventHandler handler = NetworkStatusChanged;
                _state = NetworkStatusMonitor.State;
                handler?.Invoke(this, EventArgs.Empty);
                MainActivity.NetworkStatusChanged(_state == NetworkStatusMonitor.NetworkState.Good);
            }
            else if (_state == NetworkStatusMonitor.NetworkState.Bad)
            {
                MainActivity.NetworkStatusChanged(NetworkStatusMonitor.IsNetworkConnected());
            }
        }
    }
}
