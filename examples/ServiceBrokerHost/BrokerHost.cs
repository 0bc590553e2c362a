// Does the part of the maker's service host (BX Service Broker) that the PDC Processor module needs: it is not the
// broker. It initialises the module, serves its Web API controllers on http://localhost:{port}/ over HttpListener,
// checks each request's company with the module, and then tells the module that the broker is ready.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Dependencies;
using BxServiceCommon;
using BXManufacturing.PDCProcessor;
using Unity;

namespace ServiceBrokerHost
{
    /// <summary>
    /// Hosts one module in process. The same Unity container is handed to Initialize, to the Web
    /// API resolver and to BrokerReady. Dispose stops listening, and the listening thread then
    /// exits.
    /// </summary>
    public class BrokerHost : IDisposable
    {
        #region Variables
        private readonly HttpListener myListener = new HttpListener();
        /// <summary>
        /// The in-process Web API pipeline. Each request passes CompanyHandler before it reaches a
        /// controller.
        /// </summary>
        private readonly HttpMessageInvoker myServer;
        #endregion

        /// <summary>Initialize → listen → SetPorts → BrokerReady, as the service broker does with each module.</summary>
        public BrokerHost(string serializedDatabaseEntries, int port)
        {
            IUnityContainer unity = new UnityContainer();
            BXPPSPDCProcessorWebAPI module = new BXPPSPDCProcessorWebAPI();
            module.Initialize(unity, serializedDatabaseEntries);

            HttpConfiguration config = new HttpConfiguration();
            // For example, GET api/orders/5 goes to the "orders" controller with id 5; without the
            // last segment, id is left out.
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            config.DependencyResolver = new UnityResolver(unity);
            // With the XML formatter gone, content negotiation falls back to the JSON formatter.
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.MessageHandlers.Add(new CompanyHandler(module));
            myServer = new HttpMessageInvoker(new HttpServer(config));

            // HttpListener needs the trailing slash on a prefix. Only localhost requests are
            // accepted.
            myListener.Prefixes.Add("http://localhost:" + port + "/");
            myListener.Start();
            // A background thread, so it does not keep the process alive.
            new Thread(Listen) { IsBackground = true }.Start();

            // No HTTPS prefix is registered, so the SSL port passed on is 0.
            module.SetPorts(port, 0);
            module.BrokerReady(unity);
        }

        private void Listen()
        {
            while (myListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = myListener.GetContext();
                }
                catch (HttpListenerException)
                {
                    // Stop and Close in Dispose make a pending GetContext throw
                    // HttpListenerException, which ends the loop.
                    return;
                }
                // Each request runs on the thread pool so the loop can go straight back to
                // GetContext. The context is declared inside the loop, so each work item gets its
                // own.
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(context.Request.HttpMethod), context.Request.Url))
            {
                if (context.Request.HasEntityBody) request.Content = new StreamContent(context.Request.InputStream);
                // Content headers such as Content-Type cannot be added to the request headers, so
                // they move onto the content when there is a body. Without a body they are
                // dropped.
                foreach (string name in context.Request.Headers)
                    if (!request.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name)) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(name, context.Request.Headers.GetValues(name));
                // Blocks this pool thread until the pipeline, handlers and controller included,
                // has produced the reply.
                using (HttpResponseMessage response = myServer.SendAsync(request, CancellationToken.None).Result)
                {
                    context.Response.StatusCode = (int)response.StatusCode;
                    // The whole body is buffered so that ContentLength64 can be set before
                    // writing. A reply with no content goes out with length 0.
                    byte[] body = response.Content == null ? new byte[0] : response.Content.ReadAsByteArrayAsync().Result;
                    if (response.Content != null && response.Content.Headers.ContentType != null) context.Response.ContentType = response.Content.Headers.ContentType.ToString();
                    context.Response.ContentLength64 = body.Length;
                    try
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception e) when (e is IOException || e is HttpListenerException)
                    {
                        context.Response.Abort(); // the client went away before the reply was written
                    }
                }
            }
        }

        public void Dispose()
        {
            myListener.Stop();
            myListener.Close();
        }

        /// <summary>Takes the company from the Basic user name (before the \), lets the module check it, and hands it on as BX_DATABASE.</summary>
        private class CompanyHandler : DelegatingHandler
        {
            private readonly BXPPSPDCProcessorWebAPI myModule;

            public CompanyHandler(BXPPSPDCProcessorWebAPI module)
            {
                myModule = module;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                AuthenticationHeaderValue authorization = request.Headers.Authorization;
                string user = authorization != null && authorization.Scheme == "Basic" ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Parameter)) : "";
                ActionTaskInfo task = new ActionTaskInfo(user.Split(':')[0].Split('\\')[0]);
                bool allowed;
                try
                {
                    // && means CheckAccess runs only after CheckCompany passes. An exception from
                    // either check counts as a refusal.
                    allowed = myModule.CheckCompany(task) && myModule.CheckAccess(task);
                }
                catch (Exception)
                {
                    allowed = false;
                }
                // A refused request gets 403 and never reaches a controller.
                if (!allowed) return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden));
                request.Properties["BX_DATABASE"] = task.Company;
                return base.SendAsync(request, cancellationToken);
            }
        }

        private class ActionTaskInfo : IActionTaskInfoAccess
        {
            public ActionTaskInfo(string company)
            {
                Company = company;
            }

            public string Company { get; private set; }
        }

        /// <summary>Creates the controllers, and what else the module registered, through Unity.</summary>
        private class UnityResolver : IDependencyResolver
        {
            private readonly IUnityContainer myUnity;

            public UnityResolver(IUnityContainer unity)
            {
                myUnity = unity;
            }

            public object GetService(Type serviceType)
            {
                // Returning null for unregistered types lets Web API fall back to its own default
                // services and activator.
                return myUnity.IsRegistered(serviceType) ? myUnity.Resolve(serviceType) : null;
            }

            public IEnumerable<object> GetServices(Type serviceType)
            {
                return myUnity.IsRegistered(serviceType) ? myUnity.ResolveAll(serviceType) : new object[0];
            }

            public IDependencyScope BeginScope()
            {
                // Every request scope is this resolver itself, and its Dispose does nothing, so
                // the container outlives each request.
                return this;
            }

            public void Dispose()
            {
            }
        }
    }
}
