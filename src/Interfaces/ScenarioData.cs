using Torritix.TechHub.Sdk.Exceptions;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    /// <summary>
    /// Base of the data that a scenario decodes from its payload.
    /// </summary>
    public abstract class ScenarioData
    {
        /// <summary>
        /// Checks that the payload holds the scenario's whole layout.
        /// </summary>
        /// <param name="data">Data received from the platform.</param>
        /// <param name="length">The number of bytes the scenario reads.</param>
        protected ScenarioData(byte[] data, int length)
        {
            if (data == null || data.Length < length)
            {
                throw new DtpException($"{GetType().Name}: Data.Length is shorter than expected");
            }
        }
    }
}
