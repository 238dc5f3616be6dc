namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions
{
    /// <summary>
    /// The decoded result of a calling-interface function.
    /// </summary>
    public interface IBaseDaciResult
    {
    }
}
