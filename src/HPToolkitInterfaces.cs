/*
 * Declares contracts shared by the toolkit: modules that are started with the module table and
 * later shut down, objects that can change their options while running, versioned
 * custom-serializable objects, a logger and an internal debug display, plus enums for module
 * status and for log severity, category, verbosity and message type.
 */
using System;
using Com.HP.App.HPTools;
using System.Runtime.Serialization;

namespace Com.HP.App.HPTools
{
    public interface IModifyRunningOptions
    {
        void ModifyRunningOptions( String[] args );
        bool StartIfStopped { get; }
    }

    /// <summary>
    /// Extends ISerializable, so every implementer must provide GetObjectData alongside the Version
    /// it reports.
    /// </summary>
    public interface IObjectPersistence : ISerializable
    {
        Version Version { get; }
    }

    public interface IStartupModule
    {
        void InitializeModule( System.Collections.Hashtable modules );

        void ShutDown();

        bool ModuleDisposed { get; }
    }

    public enum ModuleStatus
    {
        Running,
        Stopped
    }
    namespace LogTools
    {
        public enum LogSeverity
        {
            Error, Warning, Info
        }

        public enum LogCat
        {
            /// <summary>
            /// Values after LEDMXMLObjects count up from 50, so LEDMMapperObjects is 51 and
            /// DMBaseObjects is 54.
            /// </summary>
            Unknown = 0, LEDMXMLObjects = 50, LEDMMapperObjects, HPTools, HPToolkit, DMBaseObjects
        }

        public enum LogVerb
        {
            Low = 10, Medium = 15, High = 20
        }

        public enum LogMessageType
        {
            FunctionEnterOrExit, FunctionBody
        }

        public interface ILogger
        {
            void LogError( string message, LogMessageType msgType );
            void LogWarning( string message, LogMessageType msgType );
            void LogInfo( string message, LogMessageType msgType );
            void LogThreadID( string message, Int32 ThreadID, LogMessageType msgType );
            bool SetPrivateData { set; }
            bool OverrideSetPrivateData { set; }
        }
    }

    namespace HPDebug
    {
        /// <summary>
        /// Without an access modifier this interface is internal to its assembly.
        /// </summary>
        interface IDebug
        {
            void WriteLine();
            void WriteLine( string msg );
            void WriteLine( string msg, params object[] formatParams );
            void Write( string msg );
            void Write( string msg, params object[] formatParams );
            void SetTitle( string title );
            void SetRect( int x, int y, int width, int height );
            void ShowDisplay();
            void Clear();
            string GetText();
            void CleanUp();
        }
    }
}
