/*
 * Hands out a new Logger around the NLog logger named by the type's full name.
 */
using System;

namespace GalviDex.Base
{
    public static class LogManager
    {
        public static Logger GetLogger(Type type)
        {
            return new Logger(NLog.LogManager.GetLogger(type.FullName));
        }
    }
}
