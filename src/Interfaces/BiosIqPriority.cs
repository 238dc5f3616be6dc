namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// Priority of a BIOS event.
    /// </summary>
    public enum BiosIqPriority
    {
        /// <summary>High.</summary>
        High,
    }
}
