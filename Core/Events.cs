using Prism.Events;

namespace Core.Events
{
    /// <summary>
    /// Security notices as URLs, such as security://PdfSaved?path=&lt;escaped full path&gt;.
    /// </summary>
    public class SecurityEvent : PubSubEvent<string>
    {
    }
}
