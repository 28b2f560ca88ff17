/*
 * Acts as a WCF dispatch message inspector that rewrites outgoing HTTP replies: a 405 Method Not
 * Allowed status is turned into 202 Accepted, and every header pair supplied at construction is
 * appended to the response. Incoming requests are left untouched, and since AfterReceiveRequest
 * returns null, BeforeSendReply receives no correlation state.
 */
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ZENDAFEN
{
    public class CustomHeaderMessageInspector : IDispatchMessageInspector
    {
        Dictionary<string, string> requiredHeaders;
        public CustomHeaderMessageInspector(Dictionary<string, string> headers)
        {
            // A null dictionary is replaced by an empty one, so BeforeSendReply then adds no
            // headers.
            requiredHeaders = headers ?? new Dictionary<string, string>();
        }
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // Requires an HTTP binding. Without that property the as-cast yields
            // null and the next line throws.
            HttpResponseMessageProperty httpHeader = reply.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
            if (httpHeader.StatusCode == HttpStatusCode.MethodNotAllowed)
            {
                httpHeader.StatusCode = HttpStatusCode.Accepted;
            }
            foreach (var kvp in requiredHeaders)
            {
                // WebHeaderCollection.Add appends, so a name that already exists on the response
                // keeps its old value with this one added.
                httpHeader.Headers.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
