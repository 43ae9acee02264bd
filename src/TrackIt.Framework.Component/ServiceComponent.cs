namespace TrackIt.Framework.Component
{
    using System;
    using TrackIt.Core.Credential;
    using TrackIt.Core.DataAccess;

    /// <summary>
    /// The disposable base of the services that factories hand out. It opens a database session
    /// for its credentials when a service first needs one, and closes it when disposed.
    /// </summary>
    public abstract class ServiceComponent : IDisposable
    {
        private SecurityCredentials _credentials;
        private DBSession _session;

        /// <summary>
        /// Creates a service for the supplied credentials.
        /// </summary>
        protected ServiceComponent(SecurityCredentials credentials)
        {
            _credentials = credentials;
        }

        /// <summary>
        /// Gets the session of the service, opening it on first use.
        /// </summary>
        protected DBSession Session
        {
            get
            {
                if (_session == null)
                {
                    _session = DBSession.OpenNew(_credentials).Connect();
                }
                return _session;
            }
        }

        /// <summary>
        /// Closes the session of the service, if one was opened.
        /// </summary>
        public void Dispose()
        {
            if (_session != null)
            {
                _session.Close();
                _session = null;
            }
        }
    }
}
