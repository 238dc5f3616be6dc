namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions
{
    /// <summary>
    /// The parameters of a calling-interface function.
    /// </summary>
    public interface IBaseDaciParameters
    {
    }
}
