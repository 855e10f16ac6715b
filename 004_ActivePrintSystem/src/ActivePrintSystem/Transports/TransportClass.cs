using System;
using ActivePrintSystem.ActivePrintCore;

namespace ActivePrintSystem.Transports
{
    /// <summary>
    /// Generic base class for Transports
    /// </summary>
    /// <remarks>All Transport implementations subclass this class.</remarks>
    internal abstract class TransportClass : IDisposable
    {
        /// <summary>
        /// Called when a print queue is ready to be printed
        /// </summary>
        public abstract event ActivePrintSystem.Transports.TransportEvent OnPrintJobReady;

        /// <summary>
        /// Causes OnPrintJobReady to be fired
        /// </summary>
        protected abstract void FireOnPrintJobReady(string type, string identifier, ActivePrintCore.PrintQueueClass queue);

        /// <summary>
        /// Initializes and starts the Transport
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Manual print function
        /// </summary>
        public abstract ActivePrintSystem.Transports.ManualPrintResult ManualPrint();

        /// <summary>
        /// Suspends the Transport
        /// </summary>
        public abstract void Suspend();

        /// <summary>
        /// Resets the Transport in the event of a Settings change
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Disposes the TransportClass derived-class, and stops all operations in progress
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Returns the type name of the TransportClass derived class
        /// </summary>
        public abstract string TransportType { get; } 

    }
}
