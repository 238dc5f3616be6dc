namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions
{
    /// <summary>
    /// Base of the calling-interface functions: builds the request and decodes the response.
    /// </summary>
    public abstract class BaseDaciFunction
    {
        /// <summary>
        /// The byte size of <see cref="DaCallStandardInterface"/>: two ushorts and eight uints.
        /// </summary>
        public const uint DaciInterfaceSize = 2 * sizeof(ushort) + 8 * sizeof(uint);

        /// <summary>
        /// Gets the request to send to the platform.
        /// </summary>
        public DaCallStandardInterface StandardInterface { get; private set; }

        /// <summary>
        /// Gets how the platform reads the request's arguments.
        /// </summary>
        public DaCbArgAttributeEnum DaCbArgAttribute { get; private set; }

        /// <summary>
        /// Decodes the platform's response.
        /// </summary>
        /// <param name="standardInterface">The interface as filled by the platform.</param>
        /// <returns>The function's result.</returns>
        public abstract IBaseDaciResult? GetResult(DaCallStandardInterface standardInterface);

        /// <summary>
        /// Builds the request from the function's parameters.
        /// </summary>
        /// <param name="parameters">The function's parameters.</param>
        public abstract void SetParameters(IBaseDaciParameters? parameters);

        /// <summary>
        /// Sets the request.
        /// </summary>
        protected void SetDaciParameters(ushort daClass, ushort selector, uint arg1, uint arg2, uint arg3, uint arg4, DaCbArgAttributeEnum daCbArgAttribute)
        {
            StandardInterface = new DaCallStandardInterface
            {
                cbClass = daClass,
                cbSelect = selector,
                cbArg1 = arg1,
                cbArg2 = arg2,
                cbArg3 = arg3,
                cbArg4 = arg4,
            };
            DaCbArgAttribute = daCbArgAttribute;
        }
    }
}
