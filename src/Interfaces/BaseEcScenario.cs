namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// Base of the embedded controller event scenarios.
    /// </summary>
    public abstract class BaseEcScenario
    {
        /// <summary>
        /// Gets the event name.
        /// </summary>
        public string EventName { get; }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        public string EventType { get; }

        /// <summary>
        /// Gets the scenario name.
        /// </summary>
        public string ScenarioName { get; }

        /// <summary>
        /// Gets the scenario version.
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// Gets the source of the event.
        /// </summary>
        public string Source { get; }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public BiosIqCategory Category { get; }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        public BiosIqPriority Priority { get; }

        /// <summary>
        /// Gets the decoded payload.
        /// </summary>
        public abstract ScenarioData Data { get; }

        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventType">Event type.</param>
        /// <param name="scenarioName">Scenario name.</param>
        /// <param name="version">Scenario version.</param>
        /// <param name="source">Source of the event.</param>
        /// <param name="category">Category.</param>
        /// <param name="priority">Priority.</param>
        protected BaseEcScenario(string eventName, string eventType, string scenarioName, string version, string source, BiosIqCategory category, BiosIqPriority priority)
        {
            EventName = eventName;
            EventType = eventType;
            ScenarioName = scenarioName;
            Version = version;
            Source = source;
            Category = category;
            Priority = priority;
        }
    }
}
