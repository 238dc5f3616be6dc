namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// Analytics command.
    /// </summary>
    public enum AnalyticsCommand
    {
        /// <summary>Disable thermal analytics.</summary>
        Disable,

        /// <summary>Enable thermal analytics.</summary>
        Enable,

        /// <summary>Reset thermal analytics.</summary>
        Reset,
    }
}
