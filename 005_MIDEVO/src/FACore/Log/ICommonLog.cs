/*
 * Logging contract with info, warning and error calls. Every call takes a stackFile string, and
 * warning and error also have overloads that take an exception.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;

namespace FACore.Log
{
    // Commmon Log 
    public interface ICommonLog
    {
        void Info(string message, bool isTraceOn, string stackFile);
        void Warning(string message, string stackFile);
        void Error(string message, string stackFile);

        void Warning(string message, System.Exception ex, string stackFile);
        void Error(string message, System.Exception ex, string stackFile);
    }

   
}
