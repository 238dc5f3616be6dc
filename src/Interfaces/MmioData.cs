namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// An embedded controller event as read from memory-mapped I/O.
    /// </summary>
    public class MmioData
    {
        /// <summary>
        /// Gets the event's payload.
        /// </summary>
        public byte[] Data { get; init; } = [];

        /// <summary>
        /// Gets the sub-commands that came with the event.
        /// </summary>
        public byte[] SubCmds { get; init; } = [];
    }
}
