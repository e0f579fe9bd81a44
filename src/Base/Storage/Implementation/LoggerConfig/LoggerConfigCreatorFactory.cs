using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Base.Storage.Implementation.LoggerConfig
{
    /// <summary>
    /// The creator of a kind (<see cref="IMeasureCreator"/>, <see cref="ITransportCreator"/>)
    /// bound to a logger.
    /// </summary>
    public static class LoggerConfigCreatorFactory<T> where T : class
    {
        /// <summary>
        /// Null when the logger has no configuration of that kind, not even from its project.
        /// </summary>
        public static T Get(IDataLogger logger)
        {
            if (typeof(T) == typeof(IMeasureCreator))
            {
                Rec09Creator creator = new Rec09Creator();
                return creator.CanHandle(logger) ? (T)(object)creator : null;
            }
            if (typeof(T) == typeof(ITransportCreator))
            {
                TransportCreator creator = new TransportCreatorEx();
                return creator.CanHandle(logger) ? (T)(object)creator : null;
            }
            return null;
        }
    }
}
