/*
 * Stands in for an app-state client where that feature is unavailable. The constructor keeps a
 * message, and both state calls throw NotImplementedException with it.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;


namespace GooglePlayGames.Native
{
    internal class UnsupportedAppStateClient : AppStateClient
    {

        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            mMessage = Misc.CheckNotNull(message);
        }


        /// <summary>
        /// The listener is never called, so callers must handle the exception.
        /// </summary>
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }
    }
}
