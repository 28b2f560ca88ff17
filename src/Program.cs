/*
 * Starts the three REST services in one process and sets how they read requests and report
 * failures. Main opens one WebServiceHost per service, each with a JSON web binding and
 * ZENDAFENWebHttpBehavior. That behavior adds the error handler, the cross-origin reply headers
 * and WrappedJsonRequestFormatter to every endpoint. Operations then get their parameters by name
 * from the JSON body, and an exception leaving one comes back as a JSON ABServiceRetObject.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading;
using System.Xml;

namespace ZENDAFEN
{
    /// <summary>
    /// Self-host: opens the three services on the base address of App.config, each under
    /// &lt;base&gt;/&lt;service&gt;.svc/, and serves until the process ends.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // A missing base_address key makes TrimEnd throw. Trimming the trailing slash means a
            // base with or without one gives the same service address.
            string baseAddress = ConfigurationManager.AppSettings["base_address"].TrimEnd('/');
            foreach (var service in new[] {
                new { Type = typeof(ZENDAFENDataService), Contract = typeof(ICMRIDataService) },
                new { Type = typeof(ZENDAFENImportService), Contract = typeof(ICMRIImportService) },
                new { Type = typeof(ZENDAFENReportService), Contract = typeof(ICMRIReportService) } })
            {
                WebServiceHost host = new WebServiceHost(service.Type, new Uri(baseAddress + "/" + service.Type.Name + ".svc"));
                // Size limits and reader quotas are raised to their maximum so that large JSON
                // bodies are not refused for size.
                WebHttpBinding binding = new WebHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue, MaxBufferPoolSize = int.MaxValue };
                binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                // The empty relative address places the endpoint at the host's own base address.
                host.AddServiceEndpoint(service.Contract, binding, "").EndpointBehaviors.Add(new ZENDAFENWebHttpBehavior());
                // Hosts open one after another. If an Open throws, Main ends with that exception
                // and the remaining services never start.
                host.Open();
                Console.WriteLine("Listening on " + host.BaseAddresses[0]);
            }
            // Keeps the process alive; the hosts are never closed.
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// Joins CustomHeaderMessageInspector with the reply headers a browser client needs, and reads
    /// each wrapped JSON request by parameter name.
    /// </summary>
    class ZENDAFENWebHttpBehavior : WebHttpBehavior
    {
        public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            base.ApplyDispatchBehavior(endpoint, endpointDispatcher);
            // Added after the base setup so that it joins the dispatcher the base has already
            // built.
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new ZENDAFENErrorHandler());
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CustomHeaderMessageInspector(new Dictionary<string, string>
            {
                { "Access-Control-Allow-Origin", "*" },
                { "Access-Control-Allow-Methods", "POST, GET, OPTIONS" },
                { "Access-Control-Allow-Headers", "Content-Type, Accept, username, password, user_id, apikey" },
            }));
        }

        /// <summary>
        /// Only the request side is replaced. Replies still go through the base JSON formatter, so
        /// SerializeReply below is not used by this behavior.
        /// </summary>
        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            return new WrappedJsonRequestFormatter(operationDescription);
        }
    }

    /// <summary>
    /// An exception that leaves an operation is logged and answered as a JSON ABServiceRetObject
    /// with Error and HTTP 500, the reply Mono's web encoder and the header inspector can write.
    /// </summary>
    class ZENDAFENErrorHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), error, error.Message);
            // Returning true marks the error as handled, so the channel is kept rather than
            // aborted.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // Replaces the fault with an ordinary message whose body is the serialized reply
            // object; the two properties below make it JSON with status 500.
            fault = Message.CreateMessage(version, "", new ABServiceRetObject(APIReturnCode.Error, error.Message), new DataContractJsonSerializer(typeof(ABServiceRetObject)));
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            fault.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError });
        }
    }

    /// <summary>
    /// Reads a body {"param_name": value, ...} into the operation's parameters of those names;
    /// a parameter the body leaves out keeps its default.
    /// </summary>
    class WrappedJsonRequestFormatter : IDispatchMessageFormatter
    {
        readonly OperationDescription operation;

        public WrappedJsonRequestFormatter(OperationDescription operation)
        {
            this.operation = operation;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            // WebOperationContext.Current depends on this extension, so it is added once per
            // operation context when absent.
            if (OperationContext.Current.Extensions.Find<WebOperationContext>() == null)
                OperationContext.Current.Extensions.Add(new WebOperationContext(OperationContext.Current));
            // This formatter bypasses URI template matching, so it sets UriTemplateMatch by hand
            // with the operation name in Data for any code that reads it later.
            WebOperationContext.Current.IncomingRequest.UriTemplateMatch = new UriTemplateMatch { Data = operation.Name, RequestUri = message.Headers.To };

            // Body parts sorted by Index line up with the positions in the parameters array.
            List<MessagePartDescription> parts = operation.Messages[0].Body.Parts.OrderBy(p => p.Index).ToList();
            for (int i = 0; i < parts.Count; i++)
                parameters[i] = parts[i].Type.IsValueType ? Activator.CreateInstance(parts[i].Type) : null;
            if (message.IsEmpty)
                return;

            XmlDictionaryReader reader = message.GetReaderAtBodyContents();
            // Steps past the wrapper element that the JSON reader maps the top-level object to.
            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                // Names must match exactly, including case. Unknown members are skipped, and a
                // repeated member overwrites the earlier value.
                MessagePartDescription part = parts.FirstOrDefault(p => p.Name == reader.LocalName);
                if (part == null)
                    reader.Skip();
                else
                    parameters[parts.IndexOf(part)] = new DataContractJsonSerializer(part.Type, part.Name).ReadObject(reader);
            }
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            throw new NotSupportedException();
        }
    }
}
