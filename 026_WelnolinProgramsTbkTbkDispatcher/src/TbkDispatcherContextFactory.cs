/*
 * Implements the base dispatcher factory so callers holding a MetersDispatcherContextFactory get
 * TBK contexts, built with either the configured path or an explicit one.
 */
using Welnolin.Base.Dispatcher.Configuration;
using Welnolin.Base.Dispatcher.DB;

namespace Welnolin.Programs.Tbk.TbkDispatcher.DB
{
    public class TbkDispatcherContextFactory : MetersDispatcherContextFactory
    {
        public override MetersDispatcherContext CreateInstance()
        {
            var instance = new TbkDispatcherContext();

            return instance;
        }

        /// <summary>
        /// The path is passed through unchanged, so null or empty here reaches OnConfiguring as-is,
        /// without the default that the parameterless overload applies.
        /// </summary>
        public override MetersDispatcherContext CreateInstance(string bdTbkPath)
        {
            var instance = new TbkDispatcherContext(bdTbkPath);
            
            return instance;
        }
    }
}
