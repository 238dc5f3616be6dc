namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// Category of a BIOS event.
    /// </summary>
    public enum BiosIqCategory
    {
        /// <summary>Information.</summary>
        Info,
    }
}
