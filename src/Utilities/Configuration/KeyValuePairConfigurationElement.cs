namespace Utilities.Configuration
{
    /// <summary>
    /// Name/value element with a string value.
    /// </summary>
    public class KeyValuePairConfigurationElement : CommonLib.Configuration.KeyValuePairConfigurationElement<string>
    {
    }
}
