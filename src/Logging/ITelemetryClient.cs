namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines an interface for hitting telemetric services such as Microsoft's Azure Services.
    /// </summary>
    public interface ITelemetryClient
    {
        /// <summary>
        /// Send an event telemetry to the service.
        /// </summary>
        /// <param name="eventName">The event's name.</param>
        /// <param name="properties">The event's properties.</param>
        /// <param name="metrics">The event's metrics.</param>
        void Event(string eventName, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        /// <summary>
        /// Send an exception telemetry to the service.
        /// </summary>
        /// <param name="exception">The caught exception.</param>
        /// <param name="properties">The exception's properties.</param>
        /// <param name="metrics">The exception's metrics.</param>
        void Exception(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        /// <summary>
        /// Send a metric telemetry to the service.
        /// </summary>
        /// <param name="name">The metric's name.</param>
        /// <param name="value">The metric's value.</param>
        void Metric(string name, double value);

        /// <summary>
        /// Send a page view telemetry to the service.
        /// </summary>
        /// <param name="name">The page's name.</param>
        void PageView(string name);

        /// <summary>
        /// Send an unhandled exception telemetry to the service, which is in theory not recoverable.
        /// </summary>
        /// <param name="exception">The caught exception.</param>
        /// <param name="properties">The exception's properties.</param>
        /// <param name="metrics">The exception's metrics.</param>
        void UnhandledException(Exception exception, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null);

        /// <summary>
        /// Gets the session ID used by the telemetry client.
        /// </summary>
        string SessionID { get; }
    }
}
