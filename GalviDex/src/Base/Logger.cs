/*
 * Wraps an NLog logger behind a small surface. Trace, Debug and Error pass their arguments on for
 * NLog's message formatting, while Info and Warn take an optional exception instead.
 */
using System;

namespace GalviDex.Base
{
    /// <summary>
    /// The program's logger; the writing itself is NLog's.
    /// </summary>
    public sealed class Logger
    {
        private readonly NLog.Logger _log;

        internal Logger(NLog.Logger log)
        {
            _log = log;
        }

        public void Trace(string message, params object[] args) { _log.Trace(message, args); }

        public void Debug(string message, params object[] args) { _log.Debug(message, args); }

        public void Info(string message, Exception e = null) { _log.Info(e, message); }

        public void Warn(string message, Exception e = null) { _log.Warn(e, message); }

        public void Error(string message, params object[] args) { _log.Error(message, args); }
    }
}
