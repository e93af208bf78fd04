using System.ComponentModel;

namespace CommonLib.CommonInterfaces
{
    /// <summary>
    /// Contract for a modal configuration tool whose closing subscribers can veto by setting Cancel
    /// in CancelEventHandler.
    /// </summary>
    public interface IQuattroAppConfigurator
    {
        /// <summary>
        /// Run the configurator
        /// Execution returns to the caller after completion of the configurator interactions with the user
        /// </summary>
        void RunConfigurator();
        /// <summary>
        /// Clients can subscribe to this event to disallow closing of the format editor if the format is invalid
        /// </summary>
        event CancelEventHandler CancelEventHandler;

    }
}
